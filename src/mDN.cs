using UnityEngine;

public class mDN : MonoBehaviour {

	bool isPlaying = false;
	GameObject Mic;
	Animator anim; // Animator 컴포넌트를 할당할 변수

	void Start(){
		// 말하기 인식 값을 가져옵니다.
		Mic = GameObject.Find("Root");
		// Animator 컴포넌트를 할당합니다
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Rot is read every frame. A new animation starts only while isPlaying is false.
	/// </summary>
	void LateUpdate(){
		// 숫자값을 인식합니다.
		int serNum = Mic.GetComponent<MicControl>().Rot;

		// 인식했으면 종류에 따라서 말하기 애니메이션을 재생하고 isPlaying을 true로 만든다
		if(!isPlaying && serNum > 0){
			// Blocks new triggers until SpeechEnd runs after the delay in seconds.
			isPlaying = true;
			// 3 미만은 짧은 숫자를 인식한 경우
			if(serNum < 3){
				anim.SetInteger("Speech", 1);
				// 멈춤 되는 동안( 인식된 숫자가 지속되는 시간 )
				Invoke("SpeechEnd", 0.26666668f);
			// 5 미만은 중간 숫자를 인식한 경우
			}else if(serNum < 5){
				anim.SetInteger("Speech", 2);
				Invoke("SpeechEnd", 0.33333334f);
			// 5 이상은 긴 숫자를 인식한 경우
			}else{
				anim.SetInteger("Speech", 3);
				Invoke("SpeechEnd", 0.46666667f);
			}
		// 없으면 0으로 멈춤 애니메이션 실행되게
		}else{
			// This also runs while isPlaying is true, so Speech stays non-zero for a single frame
			// only.
			anim.SetInteger("Speech", 0);
		}
	}

	// 숫자가 인식된 시간이 끝나면 true에서 false로 다시 바꿔준다. 
	void SpeechEnd(){
		isPlaying = false;
	}
}
