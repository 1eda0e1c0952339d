using UnityEngine;

/// <summary>
/// Places the two buttons and sets the UI camera's orthographic size from the screen's aspect ratio
/// every frame, so rotation is picked up without an event.
/// </summary>
public class UICam : MonoBehaviour {

	GameObject BT_L;
	GameObject BT_R;

	void Start(){
		// 버튼 오브젝트들을 불러옵니다.
		BT_L = GameObject.Find("P_BT_L");
		BT_R = GameObject.Find("P_BT_R");
	}

	void Update () {

		// 반지[Orthographic Size] 조절 부분
		// 카메라[UICam] 오브젝트를 불러옵니다.
		Camera cam = GameObject.Find("UICam").GetComponent<Camera>();

	// 화면 비율 각각 다르므로 반지[Orthographic Size] 규격화[상수화] 또는 오차 최소화 석차[규격 화면 오차]*[변수 = 기준값-규격 화면 오차 퍼센트]
		// 세로 모드 = 버튼 위치와 대각선 길이 조절, 기준값 1.78 = 16:9
		// 아이폰 - 세로 모드 = 16:9 < 현재 >	기준값 1.78
		// 갤럭시Z5 - 세로 모드 = 16:10 > 현재 < 기준값 1.6
		// 갤럭시S5 - 세로 모드 = 16:10 > 현재 < 기준값 1.6
		// 아이패드3 - 세로 모드 = 4:3 기준값 1.34 > 현재 <
		// 갤럭시노트8 - 세로 모드 = 16:9 < 현재 > 기준값 1.78
		if (Screen.height > Screen.width){
			// 버튼 조절
				BT_L.transform.localPosition = new Vector3(-Screen.width/8, -Screen.height/8, 0);
				BT_R.transform.localPosition = new Vector3( Screen.width/8, -Screen.height/8, 0);
			// 카메라[UICam 반지] 조절
				cam.orthographicSize = 1.5f;
			// 갤럭시Z5 - 세로 모드 = 16:10 > 현재 < 기준값 1.6
				if ((float)Screen.height / Screen.width <= 1.34f){ // 아이패드3 - 세로 모드 = 4:3 기준값 1.34 > 현재 <
					cam.orthographicSize = 1.4f;
				}else if ((float)Screen.height / Screen.width <= 1.5f){
					cam.orthographicSize = 1.433f;
				}else if ((float)Screen.height / Screen.width <= 1.6f){
					cam.orthographicSize = 1.466f;
				}else if ((float)Screen.height / Screen.width <= 1.78f){ // 아이폰 - 세로 모드 = 16:9 < 현재 >	기준값 1.78
					cam.orthographicSize = 1.5f;
				}else{ // 스마트폰 신형들..
					// Taller-than-16:9 screens grow with the ratio: 1080x2400 gives 2.22 - 0.3 =
					// 1.92.
					cam.orthographicSize = (float)Screen.height / Screen.width -0.3f;
				}
		// 가로 모드 = Reset 0,0,0 원본 값으로 조절
		}else{
			// 버튼 조절
				BT_L.transform.localPosition = new Vector3(0, 0, 0);
				BT_R.transform.localPosition = new Vector3(0, 0, 0);
			// 카메라[UICam 반지] 조절
				cam.orthographicSize = 1f;
		}
	}
}
