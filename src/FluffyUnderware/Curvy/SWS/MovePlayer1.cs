/*
 * Each frame, reads one steering input and eases it into the public Steer value and a roll of this
 * object around z. The input is either the first touch, where the left or right half of the screen
 * gives ±0.75, or the accelerometer x axis. The choosecontrol.touch and choosecontrol.tilt flags
 * pick both the input source and how fast the roll follows. Start also stops the screen from
 * sleeping.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy.SWS
{
    public class MovePlayer1 : MonoBehaviour
    {
        // Properties ///////////////////////////


        public float Steer
        {
            get { return steer; }
        }

        [Tooltip("The steering speed of the vehicle")]
        public float steerSpeed = 8.0f;

        [Tooltip("The amount the vehicle tilts when turning - in degrees")]
        public float tiltAngle = 30.0f;

        [Tooltip("The speed at which the vehicle turns")]
        public float tiltSpeed = 6.0f;

        private float speedMultiplier = 1;
        private float steer;
        private float tilt;
		private bool magnetCarry;
	private bool TILTCONTROL;
	
        // Methods ////////////////////////////////
		void Start()
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
        private float GetSteerInput()
        {
 		
			 // In touch mode, only the first touch counts. For example, on a 1080-pixel-wide
			 // screen a touch at x=400 is left of 540 and returns -0.75. With no touch, the input
			 // is 0.
			 if(choosecontrol.touch)
			{
				
				if(Input.touchCount > 0  )
				{
				 if (Input.GetTouch(0).position.x < 0.5f * Screen.width)
                    return -0.75f;
                else
                    return 0.75f;
					
					
				
			 	}
				return 0;
			}
			else
			{
				// The raw accelerometer x value passes through unclamped, so a strong sideways
				// tilt can give more than ±1.
				return Input.acceleration.x;
			
			}
           
        }
		
    
        void Update()
        {
		
            float steerVector = GetSteerInput();
            // speedMultiplier stays 1 in this class, so Lerp(1, 1, 0.5) is 1 and targetSteer
            // equals steerSpeed. With the default of 8, a right-half touch (0.75) makes Steer head
            // toward 6.
            float targetSteer = steerSpeed * Mathf.Lerp(speedMultiplier, 1, 0.5f);
            // Frame-rate-scaled easing. With tiltSpeed 6 at 60 fps, t is 0.1, so Steer closes 10%
            // of the remaining gap each frame.
            steer = Mathf.Lerp(steer, targetSteer * steerVector, tiltSpeed * Time.deltaTime);


            // Steering right gives a negative roll. With the defaults, 0.75 × 30 gives -22.5
            // degrees.
            float targetTilt = -steerVector * tiltAngle;
			
		if(choosecontrol.touch)
			{
			// Touch mode eases the roll at a fixed rate of 2 rather than tiltSpeed, so it settles
			// more slowly than in tilt mode.
			tilt = Mathf.Lerp(tilt, targetTilt, 2 * Time.deltaTime);
     // Only the z angle is replaced; x and y keep the current rotation. If neither flag is set,
     // Steer still updates but no roll is applied.
     Vector3 newTilt  = transform.eulerAngles;
            newTilt.z = tilt;
            transform.eulerAngles = newTilt;
			
			}
			else if (choosecontrol.tilt)
			{
			tilt = Mathf.Lerp(tilt, targetTilt, tiltSpeed * Time.deltaTime);
     Vector3 newTilt  = transform.eulerAngles;
            newTilt.z = tilt;
            transform.eulerAngles = newTilt;
			
			}
            
        }
    }

}
