/*
 * Shows a device camera feed as this object's renderer texture and switches between front and rear
 * cameras. Start looks up the camera names and starts the feed. Update turns the object to the
 * feed's videoRotationAngle. GoFront swaps cameras by stopping and destroying the running texture
 * and making a new one, then blocks further swaps for one second until FrontOn runs. CamOff and
 * CamOn pause and resume the current feed.
 */
using UnityEngine;

public class DeviceCam : MonoBehaviour
{


    WebCamTexture webCamTexture;
    string rearCamName = string.Empty;
    string frontCamName = string.Empty;
    public GameObject Shadow;

    bool CK_Front = true;
    bool CK_ON = true;
    GameObject GO_Front;
    bool CK_Portrait;
    int Crot;

    GameObject webCam;

    void Start()
    {

        GO_Front = GameObject.Find("BT_Front");
        webCam = GameObject.Find("WebCamera");
        // The mask has a single bit set, so the WebCamera renders one layer only.
        webCam.camera.cullingMask = 1024; 

        
        // The names must be found before _turnOn reads them.
        _determineFrontRearDeviceNames();
        _turnOn();


    }



    void Update()
    {

        if (webCamTexture.isPlaying)
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, webCamTexture.videoRotationAngle);
           
	
        }

        if (Input.deviceOrientation == DeviceOrientation.Portrait && CK_Portrait == false)
        {
            CK_Portrait = true;
        }
        else if (CK_Portrait == true)
        {
            CK_Portrait = false;
        }


    }

    void TurnCam()
    {

        if (CK_Front)
        {

            // A negative X scale mirrors the front image. The width is the screen aspect times
            // 2.1, so 1920x1080 gives 3.733.
            transform.localScale = new Vector3((-2.1f * ((float)Screen.width / Screen.height)), 2.1f, 1.0f);



        }

        else
        {

            transform.localScale = new Vector3((2.1f * ((float)Screen.width / Screen.height)), 2.1f, 1.0f);

        }





    }

    void _turnOn()
    {
        string cam;
        
        if (CK_Front)
            cam = frontCamName;
        else
            cam = rearCamName;

             TurnCam();
        // Screens wider than 1280 pixels request 1280x880 at 10 fps, and others request the screen
        // size. These values are requests to the device.
        if (Screen.width > 1280)
        {
            webCamTexture = new WebCamTexture(cam, 1280, 880, 10);
        }
        else
        {
            
            webCamTexture = new WebCamTexture(cam, Screen.width, Screen.height, 10);
        }



        GetComponent<Renderer>().material.mainTexture = webCamTexture;
        

        webCamTexture.Play();
    }


    private void _determineFrontRearDeviceNames()
    {
        WebCamDevice[] devices = WebCamTexture.devices;

        // With several cameras facing the same way, the last one in the list is used.
        for (int i = 0; i < devices.Length; ++i)
        {
            Debug.Log("... " + i + " devices[i].name:" + devices[i].name);

            if (devices[i].isFrontFacing)
            {
                frontCamName = devices[i].name;
                Debug.Log("that's a front camera .. " + frontCamName);
            }

            if (!devices[i].isFrontFacing)
            {
                rearCamName = devices[i].name;
                Debug.Log("that's a rear camera .. " + rearCamName);
            }


        }

        // With fewer than two cameras the front/rear button is hidden and the shadow button is
        // moved to a fixed position.
        if (devices.Length < 2)
        {
            GO_Front.SetActive(false);
            GameObject.Find("BT_Shadow").transform.localPosition = new Vector3(64, 424, 0);



        }



    }




    void GoFront()
    {
        if (CK_ON)
        {

            // The label names the camera that the next press will switch to.
            if (CK_Front)
            {
                CK_Front = false;
                GO_Front.GetComponentInChildren<UILabel>().text = "FRONT";
                
                

                

            }
            else
            {
                CK_Front = true;
                GO_Front.GetComponentInChildren<UILabel>().text = "REAR";


            }


            // The running texture is stopped and destroyed before a new one is made for the other
            // camera.
            webCamTexture.Stop();
            Destroy(webCamTexture);
            _turnOn();


            // CK_ON blocks GoFront until FrontOn runs one second later.
            CK_ON = false;

            Invoke("FrontOn", 1.0f);
        }






    }

    void FrontOn()
    {

        CK_ON = true;

    }
    public void CamOff()
    {
        webCamTexture.Stop();
    }

    public void CamOn()
    {
        webCamTexture.Play();
    }

}
