/*
 * Tilts this object around its X axis from a vertical mouse drag, easing toward the dragged angle
 * each frame. Dragging only works while Root's RootC reports touch is allowed and there are not
 * exactly two touches. A press records the starting pointer and angles, and holding the button
 * updates the target angle.
 */
using UnityEngine;

public class CamRot : MonoBehaviour 
{
    private float x = 0;
    private float y = 0;

    private float ox = 0;
    private float oy = 0;

    private float cx = 0;
    private float cy = 0;

    GameObject GRoot;

    bool CK_Inside;

    void Start()
    {
        GRoot = GameObject.Find("Root");
    }
    // Update is called once per frame
    void Update()
    {
        if (GRoot.GetComponent<RootC>().TouchIs() && Input.touchCount != 2)
        {

            // Presses in the rightmost 120-pixel strip of the screen are ignored and cancel an
            // ongoing drag.
            if (Input.mousePosition.x < Screen.width - 120)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    //카메라의 각도 변경을 위한 사전작업.
                    x = Input.mousePosition.x / 10;
                    ox = x;
                    y = Input.mousePosition.y / 5;
                    oy = y;

                    // Starting from the current angles lets a new drag continue from where the
                    // object already points.
                    cx = transform.eulerAngles.y - 180;
                    cy = transform.eulerAngles.x;
                    CK_Inside = true;

                }

                if (Input.GetMouseButton(0) && CK_Inside)
                {
                    x = ClampAngle(ox - (Input.mousePosition.x / 10) + cx);
                    // Example: a press at y=500 gives oy=100, and with cy=10, moving to y=450
                    // gives 100-90+10=20 degrees. Moving the pointer up lowers the angle.
                    y = ClampAngle(oy - (Input.mousePosition.y / 5) + cy);

                }
            }
            else
            {
                CK_Inside = false;

            }


            if (CK_Inside && Input.GetMouseButtonUp(0))
            {

                CK_Inside = false;
            }


            Quaternion rotation = Quaternion.Euler(y, 0.0f, 0.0f);

            // This runs every allowed frame, not just while dragging, so the object keeps settling
            // toward the last y.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);



        }

    }

    /// <summary>
    /// Folds only by one turn and only beyond ±360. For example, -400 becomes -40 and 370 becomes
    /// 10.
    /// </summary>
    private float ClampAngle(float angle)
    { // angle를 360도 각도를 벗어나지 않도록 보정.

        if (angle < -360)
        {
            angle += 360;
        }

        if (angle > 360)
        {
            angle -= 360;
        }

        return angle;
    }


}
