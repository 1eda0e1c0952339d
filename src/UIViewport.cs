using
UnityEngine
;

/// <summary>
/// Viewport camera is used to shift the rendering of 3D objects into a specific screen space. It's a neat way to add details to your UI.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera whose view will be used.
	/// </summary>

	public
	Camera sourceCamera
	;

	/// <summary>
	/// If set, camera's viewport will be X-aligned to this transform.
	/// </summary>

	public
	Transform topLeft
	;

	/// <summary>
	/// If set, camera's viewport will be Y-aligned to this transform.
	/// </summary>

	public
	Transform bottomRight
	;

	/// <summary>
	/// Target orthographic size. If topLeft and/or bottomRight transforms are not specified, this will be the desired size of the screen area.
	/// </summary>

	public
	float fullSize
	=
	1f
	;

	Camera mCam
	;

	void
	Start
	(
	)
	{
		mCam
		=
		camera
		;
		if
		(
		sourceCamera
		==
		null
		)
		{
			sourceCamera
			=
			Camera
			.
			main
			;
		}
	}

	void
	LateUpdate
	(
	)
	{
		// Without both anchors, rect and size stay as they are.
		if
		(
		topLeft
		!=
		null
		&&
		bottomRight
		!=
		null
		)
		{
			// Calculate the viewport rectangle
			Vector3
			v0
			=
			sourceCamera
			.
			WorldToScreenPoint
			(
			topLeft
			.
			position
			)
			;
			Vector3
			v1
			=
			sourceCamera
			.
			WorldToScreenPoint
			(
			bottomRight
			.
			position
			)
			;

			// Screen points are in pixels with y up, so dividing by Screen size gives a 0..1
			// viewport rect: topLeft at (100,500) and bottomRight at (300,200) on a 1000x1000
			// screen give (0.1, 0.2, 0.2, 0.3).
			Rect
			rect
			=
			new
			Rect
			(
			v0
			.
			x
			/
			Screen
			.
			width
			,
			v1
			.
			y
			/
			Screen
			.
			height
			,
			(
			v1
			.
			x
			-
			v0
			.
			x
			)
			/
			Screen
			.
			width
			,
			(
			v0
			.
			y
			-
			v1
			.
			y
			)
			/
			Screen
			.
			height
			)
			;

			// Active height of the viewport
			float
			size
			=
			fullSize
			*
			rect
			.
			height
			;

			// Is there a change?
			if
			(
			rect
			!=
			mCam
			.
			rect
			)
			{
				mCam
				.
				rect
				=
				rect
				;
			}
			// Orthographic size follows the rect height so objects keep their full-screen scale;
			// fullSize 1 at height 0.3 gives 0.3.
			if
			(
			mCam
			.
			orthographicSize
			!=
			size
			)
			{
				mCam
				.
				orthographicSize
				=
				size
				;
			}
		}
	}
}
