/*
 * Drives the player car from the shared inputs in Constants, scores parking inside trigger zones,
 * and tracks damage. FixedUpdate turns accelerator, gear, reverse, brake and steering values into
 * a forward-only velocity and a yaw. Once ParkingComplete or GameOver makes the rigidbody
 * kinematic, the car stops moving. Staying in a ParkingLot trigger fills a slider from distance
 * and angle, and a near-perfect stop at low speed either swaps lots or finishes the level. Each
 * non-Ground collision costs one health point.
 */
using UnityEngine;

public class MyCarControl : MonoBehaviour
{
    float angleDifference;
    public GameObject parkingProgress;

    float progressFactor;
    float angleProgress;
    UILabel healthCounter;
    UISprite healthBar;
    float healthLeft;
    GameObject spark;
    GameObject[] parkingLots;
    // Driving: speeds in units per second, changes in units per second each second, turning in degrees
    // per second at top speed.
    public float topSpeed = 15f;
    public float acceleration = 6f;
    public float brakeDeceleration = 20f;
    public float turnSpeed = 60f;

    // Use this for initialization
    void Start()
    {
        parkingLots = new GameObject[2];
        parkingProgress.SetActive(false);
        // Starting health is the selected car's entry in healthStatus, which UpdateHealthLabel
        // also treats as a full bar.
        healthLeft = Constants.healthStatus[PlayerPrefs.GetInt("CurrentCar",0)];

        healthBar = GameObject.FindGameObjectWithTag("healthbar").transform.GetComponent<UISprite>();
        spark = Resources.Load("Spark") as GameObject;
        Constants.totalParkings = 0;
        if (PlayerPrefs.GetInt("CurrentLevel", 0) == 3 || PlayerPrefs.GetInt("CurrentLevel", 0) == 8)
        {
            parkingLots[0] = GameObject.FindGameObjectWithTag("parking01").gameObject;
            parkingLots[1] = GameObject.FindGameObjectWithTag("parking02").gameObject;
            parkingLots[1].SetActive(false);
            Constants.totalParkings = 2;
        }
        
        UpdateHealthLabel();

   
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Drives along the car's heading by the inputs that InputControls and Steering write.
    void FixedUpdate()
    {
        if (rigidbody.isKinematic)
        {
            return;
        }
        float speed = transform.InverseTransformDirection(rigidbody.velocity).z;
        // Target speed is (accel * gear + reverse) * topSpeed: accelerator 1 in gear 1 targets 15,
        // in gear -1 targets -15. Speed approaches the target by at most 6 per second, for example
        // 0.12 per step at a 0.02 s fixed step.
        speed = Mathf.MoveTowards(speed, (Constants.accelInput * Constants.gearInput + Constants.reverseInput) * topSpeed, acceleration * Time.deltaTime);
        // Braking then pulls speed toward 0 by brakeInput * 20 per second.
        speed = Mathf.MoveTowards(speed, 0, Constants.brakeInput * brakeDeceleration * Time.deltaTime);
        // Turn rate scales with speed / topSpeed, so the car does not turn when stopped and
        // steering reverses when moving backward.
        transform.Rotate(0, Constants.steeringInput * turnSpeed * speed / topSpeed * Time.deltaTime, 0);
        // Velocity is rebuilt along the heading each step, dropping any sideways or vertical
        // component.
        rigidbody.velocity = transform.forward * speed;
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete)
        {
            if (!parkingProgress.activeSelf)
            {
                parkingProgress.SetActive(true);
            }
			// Distance score: 50 at 0.8 units from the lot's centre, falling 10 per unit, for
			// example 20 at 3.8 units; it is clamped to 1..50 below.
			progressFactor = (5 - (Vector3.Distance(transform.position,collider.transform.position)-0.8f))*10;
            angleProgress = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, collider.transform.eulerAngles.y) + 90);
            angleDifference = Mathf.DeltaAngle(transform.eulerAngles.y, collider.transform.eulerAngles.y);

            if (angleDifference < 0)
            {
                // Angle score: 50 minus the clamp of |delta + 90| - 5 into 1..50. It peaks at 49
                // when the car's yaw is 90 degrees more than the lot's, and is computed only while
                // delta is negative.
                angleProgress = 50 - (Mathf.Clamp(angleProgress - 5, 1, 50));
				progressFactor =(Mathf.Clamp(progressFactor, 1f, 50));
                parkingProgress.transform.GetComponentInChildren<UnityEngine.UI.Slider>().value = (int)((progressFactor + angleProgress));
				// Success needs a total above 97, for example a distance score of 50 with |delta +
				// 90| under 8 degrees, plus a speed under 5.
				if (progressFactor + angleProgress > 97)
                {
                    if (rigidbody.velocity.magnitude < 5)
                    {
                        // Starting from 2, the count goes 2, 1, 0, with each success swapping the
                        // lots and hiding the slider. The next success at 0 calls ParkingComplete
                        // and leaves -1, so neither branch fires again. Levels starting at 0
                        // finish on the first success.
                        if (Constants.totalParkings > 0)
                        {
                            parkingLots[0].gameObject.SetActive(false);
                            parkingLots[1].gameObject.SetActive(true);
                            parkingProgress.SetActive(false);
                            progressFactor = 0;
                            angleProgress = 0;
                            collider = new Collider();
                            Constants.totalParkings--;
                            // The instruction prefab is created only if no object tagged
                            // dualparkinginstructions exists.
                            if(GameObject.FindGameObjectWithTag("dualparkinginstructions")== null)
                            {
                                Instantiate(Resources.Load("DoubleParkingInstruction"));
                            }
                        }
                        else if (Constants.totalParkings == 0)
                     {
                         ParkingComplete();
                         Constants.totalParkings--;
                     }
                  }
                }
            }
        }
    }
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete)
        {
            parkingProgress.SetActive(true);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete)
        {
            parkingProgress.SetActive(false);
        }
    }
     
    
    void OnCollisionEnter(Collision collision)
    {
		// Every non-Ground contact costs one point; GameOverReason 1 is what RatingManager shows
		// as the accident sprite.
		if(collision.gameObject.tag != "Ground")
		{
		    healthLeft--;
		    UpdateHealthLabel();

		    if (!Constants.isGameOver && healthLeft < 1)
		    {
		        GameOver();
		        Constants.GameOverReason = 1;
		    }
		    else
		    {
		        UpdateHealthLabel();
		        Instantiate(spark, collision.contacts[0].point, Quaternion.identity);
		    }
		}
    }
    void ParkingComplete()
    {
        rigidbody.isKinematic = true;
        Instantiate(Resources.Load("Menu/LevelClearMenu"));
        Constants.isParkingComplete = true;
        Invoke("ShowAds",1);
    }
    
	public void GameOver()
	{
		rigidbody.isKinematic = true;
		Constants.isGameOver = true;
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("HideEveryThing");
		GameObject.FindGameObjectWithTag("COM").transform.localEulerAngles=new Vector3(0,30,0);
		GameObject.FindGameObjectWithTag ("MainCamera").SendMessage ("PlayFailAudio");
		// The fail menu appears two seconds later, after the fail sound has started.
		Invoke ("LoadFailMenu", 2);
	}
	
    void ShowAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInterstitial");
        }
    }

    void LoadFailMenu()
    {
        Instantiate(Resources.Load("Menu/LevelFailedMenu"));
    }
    void UpdateHealthLabel()
    {
        // Health as a fraction of the car's starting value; for example, 2 of 4 fills half the
        // bar.
        healthBar.fillAmount = healthLeft/Constants.healthStatus[PlayerPrefs.GetInt("CurrentCar",0)];
    }
    
}
