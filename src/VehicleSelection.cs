using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Screen controller for browsing, buying and launching with a vehicle. Ownership and cash persist
/// in PlayerPrefs under "Vehicle"+index (1 means owned), "PlayerCash" and "currentVehicle".
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    /// <summary>
    /// Index of the vehicle being previewed. It is saved as the chosen vehicle only when "play" is
    /// pressed.
    /// </summary>
    private int current_selected_vehicle;
    private int current_vehicle;
    public Text your_cash, vehicle_cash;

    public Image acceleration, power, braking, suspension;

    //! Reference of the gameobject which is having the horizantal animating panel containing vehicle images,vehicle rocks and vehicle buy button
    /** The panel move from one position to the other when we select any vehicle by the use of Vector3.Lerp from present position to destination position **/
    public GameObject slider;
    // Reference of the main camera
    public GameObject main_camera;
    // Reference of the panel telling the player to unlock the previous vehicle first
    public GameObject unlock_previous_panel;
    // Array of interger values containing the prices of the vehicles
    public int[] set_vehicle_cash;
    // Contains the position of the panels in the horizantal slider (the position is assigned in the inspector itself)
    public float[] slider_position;
    // Contains the specifications of vehicle
    public VehicleSpecification[] vehicle_specification;
    //!Array of vehicles image
    /** Array of game object containing the images of the vehicles in the panel shown on top, and get disabled with the change of vehicle in order to do the text animation **/
    public GameObject[] vehicles_images;
    //! Array of 3d vehicles the main camera moves towards when a vehicle is selected
    public GameObject[] vehicles3d;
    private Vector3 target_position;

    //! In case we detemine that user does not have video available so that we can show him no video available screen
    public GameObject VideoNotAvailableScreen;
    public GameObject NotEnoughCashScreen;
    //! Button to unlock all the vehciles in the database
    /** We have unlock all button which will get active if user press the video unlock button while doing kind of task  **/
    public GameObject UnlockAllVehiclesButton;
    public Text msgText;

    void Awake()
    {
    }
    void Start()
    {
        // GetInt returns 0 for a missing key, so a first run opens on vehicle 0.
        current_vehicle = PlayerPrefs.GetInt("currentVehicle");
        // Seeds 1000 cash only when no balance exists. A stored balance, even 0, is kept.
        if (!PlayerPrefs.HasKey("PlayerCash"))
            PlayerPrefs.SetInt("PlayerCash", 1000);
        
        // Vehicle 0 is always owned, which anchors the buy-in-order chain.
        PlayerPrefs.SetInt("Vehicle" + 0, 1);
        // Runs before the selection below, because it zeroes owned vehicles' prices that
        // vehicleBtnAction then displays.
        lockingUnlocking();
        settingPlayerCash();
        vehicleBtnAction(current_vehicle);   
        CloseVideoNotAvailableScreen();
        CloseNotEnoughCashScreen();
    }

    void OnEnable()
    {
        RegisterRewardCallBack();
    }

    void RegisterRewardCallBack()
    {
    }

    void OnDisable()
    {
        UnRegisterRewardCallBack();
    }

    void RemoveMsg()
    {
        msgText.text = string.Empty;
    }

    void UnRegisterRewardCallBack()
    {
    }

    //! Called for the delegate on completing the video successfully
    void onRewardedVideoCompleted()
    {
        GetCashReward();
    }

    //! Setting player cash in the text game object   
    public void settingPlayerCash()
    {
        your_cash.text = PlayerPrefs.GetInt("PlayerCash").ToString();	
    }

    //! Locking and unlocking process started here
    public void lockingUnlocking()
    {
        for (int i = 0; i < vehicles_images.Length; i++)
        {
            if (PlayerPrefs.GetInt("Vehicle" + i) == 1)
            {
                vehicles_images[i].transform.GetChild(0).gameObject.SetActive(false);
                vehicles_images[i].transform.GetChild(1).gameObject.SetActive(false);
                // An owned vehicle's price stays 0 from here on, so later cash checks pass for it.
                set_vehicle_cash[i] = 0;
                slider.transform.GetChild(0).GetComponentInChildren<Text>().text = "0";
                slider.transform.GetChild(1).gameObject.SetActive(false);
                slider.transform.GetChild(2).gameObject.SetActive(true);
            }
            else
            
            {
                vehicles_images[i].transform.GetChild(0).gameObject.SetActive(false);
                vehicles_images[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    //! Controlling of  all the events happened is being handled in this method
    public void btnEvents(string name)
    {
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            Debug.Log(EventSystem.current.currentSelectedGameObject);
        }

        if (name == "back")
        {
            SceneController.instance.PreviousScene();
        }

        else if (name == "videoCash")
        {

        }

        else if (name == "videoVehicle")
        {
            Debug.Log("Excuse");
        }

        else if (name == "unlockAll")
        {
            Debug.Log("Perform Unlock all functionality here !!!");
        }

        else if (name == "buy")
        {
            Debug.Log("In Buy calling");
            unlockVehicle(current_selected_vehicle);
        }

        else if (name == "cross")
        {
            unlock_previous_panel.SetActive(false);
        }

        else if (name == "play")
        {
            // Saved before the scene change so later launches reopen on this vehicle.
            PlayerPrefs.SetInt("currentVehicle", current_selected_vehicle);
            SceneController.instance.vehicleNumber = current_selected_vehicle;
            SceneController.instance.NextScene();
        }
    }

    //! Method is getting called in order to check whether player is having the particular vehicle or not
    /**  We determine all the vehicle with one to one relation means vehicle 2 is getting unlocked cause player initially needs to be owned vehicle 1 and so on.
     *   So if the user is not having the particular vehicle than unlock previous panel appears with the message that you need to unlock previous vehicle*/
    public void unlockVehicle(int val)
    {
        // Checked before the order loop, so lacking cash shows the cash screen rather than any
        // order message.
        if (PlayerPrefs.GetInt("PlayerCash") < set_vehicle_cash[current_selected_vehicle])
        {
            NotEnoughCashScreen.SetActive(true);
            return;
        }

        bool IsChange = false;
        // Only the vehicle directly after an owned one can be bought. With 0 and 1 owned, val 2
        // matches at i = 1 and charges set_vehicle_cash[2].
        for (int i = 0; i < vehicles_images.Length; i++)
        {
            if (PlayerPrefs.GetInt("Vehicle" + i) == 1)
            {
                int j = i + 1;
                if (j == val)
                {
                    if (PlayerPrefs.GetInt("PlayerCash") < set_vehicle_cash[current_selected_vehicle])
                    {
                        NotEnoughCashScreen.SetActive(true);
                        return;
                    }
                    else
                    {

                        PlayerPrefs.SetInt("Vehicle" + val, 1);
                        // The price is read from current_selected_vehicle, not val. Both callers
                        // in this class pass that same index.
                        PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") - set_vehicle_cash[current_selected_vehicle]);
                        settingPlayerCash();
                        lockingUnlocking();
                        IsChange = true;
					}
                }
            }
        }

        // Owning the last index sets the flag that Update polls to hide the unlock-all button.
        if (PlayerPrefs.GetInt("Vehicle" + (vehicles_images.Length - 1)) == 1)
        {
            PlayerPrefs.SetInt("UnlockVehicles", 1);
        }

        // Nothing was bought in this call, so the in-order message and the previous-vehicle panel
        // are shown.
        if (!IsChange)
        {
            Debug.LogWarning("请按顺序解锁");
            msgText.text = "请按顺序解锁车辆";
            Invoke("RemoveMsg", 2.0f);
            unlock_previous_panel.SetActive(true);
        }
    }

    void Update()
    {
        // Polled every frame, so the flag can be set anywhere. The button is hidden and locks
        // refreshed once, while it is still active.
        if (PlayerPrefs.GetInt("UnlockVehicles") == 1)
        {
            if (UnlockAllVehiclesButton.activeInHierarchy)
            {
                UnlockAllVehiclesButton.SetActive(false);
                lockingUnlocking();
            }
        }

        // The camera moves at most 1 unit per frame toward the selected 3D vehicle, so its speed
        // follows the frame rate.
        main_camera.transform.position = Vector3.MoveTowards(main_camera.transform.position, vehicles3d[current_selected_vehicle].transform.position, 1f);
        // Each frame covers deltaTime*2.5 of the remaining gap, about 4% at 60 fps, giving an
        // ease-out slide.
        slider.transform.localPosition = Vector3.Lerp(slider.transform.localPosition, target_position, Time.deltaTime * 2.5f);

    }

    /**
     * @param val:  The value sent form the onClick method on switching the vehicle images
     *              It is a index value which store the provided vehicle click to particular array index and  get passed to other methods so that other processes can happen easily
     */
    public void vehicleBtnAction(int val)
    {
        // Only x changes, to the stored panel position. The slider's current y and z are kept.
        target_position = new Vector3(slider_position[val], slider.transform.localPosition.y, slider.transform.localPosition.z);
        vehicle_cash.text = set_vehicle_cash[val].ToString();
        current_selected_vehicle = val;
        settingVehicleProperties(val);
        detectVehiclePurchased(val);
    }

    /**
     *@param selectedVehicle: Value of the button on panel clicked
     Setting vehicle specification as per the the game object array predefinde class object class containing all the specifications of the vehicles used
     */
    public void settingVehicleProperties(int selectedVehicle)
    {
        acceleration.fillAmount = vehicle_specification[selectedVehicle].acceleration;
        power.fillAmount = vehicle_specification[selectedVehicle].power;
        braking.fillAmount = vehicle_specification[selectedVehicle].braking;
        suspension.fillAmount = vehicle_specification[selectedVehicle].suspension;
    }

    public void watchVideoToUnlockVehicle(int val)
    {
        //当前选择车
        Debug.Log("XXX:" + val);
        // Unlike vehicleBtnAction, y and z are set to 17 and 0 rather than kept.
        target_position = new Vector3(slider_position[val], 17.0f, 0.0f);
        vehicle_cash.text = set_vehicle_cash[val].ToString();
        current_selected_vehicle = val;
        settingVehicleProperties(val);
        detectVehiclePurchased(val);
    }

    private void detectVehiclePurchased(int val)
    {
        // Slider child 1 is shown for an unowned vehicle and child 2 for an owned one.
        if (PlayerPrefs.GetInt("Vehicle" + val) == 1)
        {
            slider.transform.GetChild(1).gameObject.SetActive(false);
            slider.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            slider.transform.GetChild(1).gameObject.SetActive(true);
            slider.transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    public void GetVehicleReward()
    {
        // The video grants the vehicle, so no cash is checked or charged.
        PlayerPrefs.SetInt("Vehicle" + current_selected_vehicle, 1);
        lockingUnlocking();
    }

    public void NoVehicleRewardForUser()
    {
        VideoNotAvailableScreen.SetActive(true);
    }

    public void VideoGetCoins()
    {
        AdController._AdController.showVideo("coin");
    }

    public void GetCashReward()
    {
        Debug.LogWarning("获得20000金币");
        // Adds a fixed 20000 and refreshes the label in the same step.
        PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 20000);
        settingPlayerCash();
        msgText.text = "恭喜你,获得20000金币!";
        Invoke("RemoveMsg", 2.0f);
    }

    public void NoCashRewardForUser()
    {
        VideoNotAvailableScreen.SetActive(true);
    }

    public void CloseVideoNotAvailableScreen()
    {
        VideoNotAvailableScreen.SetActive(false);
    }

    public void CloseNotEnoughCashScreen()
    {
        NotEnoughCashScreen.SetActive(false);
    }

}
