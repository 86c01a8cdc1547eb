/*
 * Turns touch-button presses, and keyboard axes off Android, into the shared driving inputs in
 * Constants that the car controller reads. The same component sits on several buttons and picks
 * its role from its GameObject name. The accelerator ramps accelInput. The gear button flips
 * gearInput and swaps its sprites. The brake sets brakeInput, or reverseInput without gear mode,
 * and switches the two tagged brake lights. OnPress records the held state, and Update turns it
 * into input values each frame.
 */
using UnityEngine;

public class InputControls : MonoBehaviour
{
    bool isMobile;
    /// <summary>
    /// Held state of this button, set by NGUI's OnPress message and read every frame by the
    /// accelerator and brake logic.
    /// </summary>
    private bool isButtonPress;
    Rigidbody target;
    float currentSpeed;

    Light leftBrakeLight;
    Light rightBrakeLight;

    bool brakeLightStatus; //false means light is off, vice versa
    /// <summary>
    /// Chooses between BrakeWithGear and BrakeWithOutGear; Start sets it true and nothing in this
    /// class clears it.
    /// </summary>
    bool isGearFunctionality;

    void Start()
    {
        brakeLightStatus = false;
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        leftBrakeLight = GameObject.FindGameObjectWithTag("LeftLight").light;
        rightBrakeLight = GameObject.FindGameObjectWithTag("RightLight").light;

        isGearFunctionality = true;
    }

    void Update()
    {
        // Forward speed in the car's own frame, positive when moving forward and negative when
        // rolling back; BrakeWithOutGear compares it with 2.
        currentSpeed = target.transform.InverseTransformDirection(target.velocity).z;
        ForMobileInput();//For Android Testing Purpose using UI Buttons and Joystick
    }

    void OnPress(bool press)
    {
        isButtonPress = press;       
    }

    void OnClick()
    {
        // Only the gear button acts on clicks. Any gearInput other than 1 becomes 1, so the value
        // ends up 1 or -1, and the car controller multiplies the accelerator by it.
        if (gameObject.name == "GearButton")
        {
            if (Constants.gearInput == 1)
            {
                Constants.gearInput = -1;
                ChangeGearButtonTextures();
            }
            else
            {
                Constants.gearInput = 1;
                ChangeGearButtonTextures();
            }
        }
    }

    void ForMobileInput()
    {
            if (gameObject.name == "Accel")
            {
                if (isButtonPress)
                {
                    // Ramps up at 3 per second and down at 1 per second: from 0 the input reaches
                    // 1 after about a third of a second of holding, and falls back to 0 one second
                    // after release.
                    Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 1f, Time.deltaTime * 3f);
                }
                else
                {
                    Constants.accelInput = Mathf.MoveTowards(Constants.accelInput, 0f, Time.deltaTime * 1f);
                }
            }

            #region auto car brake with gear button
                if (gameObject.name == "Brake")
                {
                    if (isGearFunctionality)
                    {
                        BrakeWithGear();
                    }
                    else
                    {
                        BrakeWithOutGear();
                    }
                }
            #endregion
        /*for testing in unity editor*/
        if (Application.platform != RuntimePlatform.Android)
        {
            // This runs after the button logic, so on non-Android platforms the keyboard's
            // vertical axis replaces the accelerator value every frame.
            Constants.steeringInput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1f, 1f);
            Constants.accelInput = Mathf.Clamp(Input.GetAxis("Vertical"), -1f, 1f);
        }
    }
    /// <summary>
    /// Copies brakeLightStatus onto both lights; callers change the flag first and call this only
    /// when the flag actually changes.
    /// </summary>
    void CheckForBrakeLight()
    {
        if (brakeLightStatus)
        {
            leftBrakeLight.enabled = true;
            rightBrakeLight.enabled = true;
        }
        else
        {
            leftBrakeLight.enabled = false;
            rightBrakeLight.enabled = false;
        }
    }
    void ChangeGearButtonTextures()
    {
        // All three button states get the same sprite, so hover and press do not show the old
        // gear.
        if (Constants.gearInput == 1)
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearF";
            gameObject.GetComponent<UIImageButton>().normalSprite = ("gearF");
            gameObject.GetComponent<UIImageButton>().hoverSprite = ("gearF");
            gameObject.GetComponent<UIImageButton>().pressedSprite = ("gearF");
        }
        else
        {
            gameObject.GetComponentInChildren<UISprite>().spriteName = "gearR";
            gameObject.GetComponent<UIImageButton>().normalSprite = ("gearR");
            gameObject.GetComponent<UIImageButton>().hoverSprite = ("gearR");
            gameObject.GetComponent<UIImageButton>().pressedSprite = ("gearR");
        }
    }

    void BrakeWithGear()
    {
        if (isButtonPress)
        {
            // Full brake at once while held; on release the brake goes straight back to 0.
            Constants.brakeInput = 1f;
            if (!brakeLightStatus)
            {
                brakeLightStatus = true;
                CheckForBrakeLight();
            }
        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
                CheckForBrakeLight();
            }
            Constants.brakeInput = 0f;
        }
    }
    void BrakeWithOutGear()
    {
        if (isButtonPress)
        {
            // Above 2 units per second forward, the brake ramps to 1 over one second. At or below
            // that speed the button instead ramps reverseInput to -1 at 3 per second, so holding
            // it after stopping backs the car up.
            if (currentSpeed>2f)
            {
                Constants.brakeInput = Mathf.MoveTowards(Constants.brakeInput, 1f, Time.deltaTime);
                if (!brakeLightStatus)
                {
                    brakeLightStatus = true;
                    CheckForBrakeLight();
                }
            }
            else
            {
                Constants.reverseInput = Mathf.MoveTowards(Constants.reverseInput, -1f, Time.deltaTime * 3f);
                Constants.brakeInput = 0f;
                if (brakeLightStatus)
                {
                    brakeLightStatus = false;
                    CheckForBrakeLight();
                }
            }
        }
        else
        {
            if (brakeLightStatus)
            {
                brakeLightStatus = false;
                CheckForBrakeLight();
            }
            // Releasing clears reverse and brake at once, not gradually.
            Constants.reverseInput = 0f;
            Constants.brakeInput = 0f;
        }
    }
}
