using UnityEngine;

// This Component Needs To Be Attached To A Camera
// ===============================================

public class TGMouseOrbitMainMenu : MonoBehaviour
{
	//Variaveis para cameras ortograficas
    public float distance;
    bool FirstClick;
    public Vector3 MouseStart;

    // Camera Angles
    public float CameraAngleX = 0.0f;
    public float CameraAngleY = 0.0f;
    public Transform target;
    int ctdReset;

    public float minYAngle =0f;
    public float maxYAngle;
    public float CameraAngleXToBe;
    public float CameraAngleYToBe;
	private Camera cameraOrbit;

	private float speedOfRotationX = 1;
	private float speedOfRotationY = 0.5f;

	public float perspectiveZoomSpeed = 0.5f;
	public float orthoZoomSpeed = 0.5f;


	public void Start()
	{
		cameraOrbit = GetComponent<Camera>();
		ctdReset = 1;
	}
	
	public void Update()
	{
		//Controla a distancia da Camera
		if(distance > 3)
		{
			distance = 3;
		}
		else if(distance < 0)
		{
			 distance = 0;
		}
		//.................
		//Mobile
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// If the camera is orthographic...
			if (cameraOrbit.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				cameraOrbit.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Make sure the orthographic size never drops below zero.
				cameraOrbit.orthographicSize = Mathf.Max(cameraOrbit.orthographicSize, 0.1f);
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				cameraOrbit.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 0 and 180.
				cameraOrbit.fieldOfView = Mathf.Clamp(cameraOrbit.fieldOfView, 0.1f, 179.9f);
			}
		}
		//...........................................................
		//.................
		//TG Only Rotate when the mouse is outside the Menu Control UI

        else
		{
            // Rotation runs while clickOutsideUI is false. While it is true, FirstClick is set so
            // the next rotation restarts from the current mouse position. FirstClick starts false,
            // so until then MouseStart keeps its inspector value.
            if(!HUDClickManager.clickOutsideUI)
            {
			if (FirstClick)
			{
				MouseStart = Input.mousePosition;
                FirstClick = false;    
			}        
			// Get MouseLook
			CameraAngleX += (Input.mousePosition - MouseStart).x * speedOfRotationX * Time.deltaTime;
			CameraAngleY += (Input.mousePosition - MouseStart).y * -speedOfRotationY * Time.deltaTime;
			
			// Clamps pitch to minYAngle..maxYAngle; with both left at 0, pitch stays at 0.
			CameraAngleY = CameraAngleY > maxYAngle ? maxYAngle : (CameraAngleY < minYAngle ? minYAngle : CameraAngleY);
            }
            else
            {
                FirstClick = true;
            }
			//Controla a rotação e posição
			transform.eulerAngles = new Vector3(CameraAngleY, CameraAngleX, 0);
			// Example: distance 3 places the camera 1.05 up and 3 back along its own axes.
			transform.localPosition = transform.up*(distance*0.35f);
			transform.localPosition += transform.forward * distance * -1;
			
			//Limita para que a câmera não vá para baixo do mapa
			float bottomLimit = -10000.1f;
			// Only world y is clamped; x and z pass through unchanged.
			transform.position = new Vector3(transform.position.x, transform.position.y < bottomLimit ? bottomLimit : transform.position.y, transform.position.z);
			
			//Controla o foco para qual lado ela vai olhar
			transform.LookAt(target);
			ctdReset ++;
		}
    }
}
