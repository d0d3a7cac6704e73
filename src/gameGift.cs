/*
 * Keeps a gift dialog drawn on top of its siblings and calls methods on the current Android
 * activity: popGift on start, and jifei when the dialog is hidden. fenfadaoju adds 20000 to the
 * stored cash.
 */
using UnityEngine;

public class gameGift :  MonoBehaviour {
    public GameObject giftDialog;
	
	void Start () 
	{
        callAndroidGiftPop();
    }

    // Update is called once per frame
    void Update()
    {
        if (giftDialog.activeInHierarchy)
        {
            // Moving the dialog to the last sibling index makes it render after, and so above, the
            // other children of its parent, and this is redone every frame while it is active.
            giftDialog.transform.SetSiblingIndex(giftDialog.transform.parent.childCount - 1);
        }
    }

    public void ShowGiftDialog()
    {
        giftDialog.SetActive(true);
    }

    public void HideGiftDialog()
    {
        print("调用计费");
        giftDialog.SetActive(false);
        jifei();
    }

    //弹出礼包
    public void callAndroidGiftPop()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("popGift");
            }
        }
    }

    //调用计费
    public void jifei()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("jifei");
            }
        }
    }

    //分发道具
    public void fenfadaoju() 
    {
        // Cash is added only if a PlayerCash key already exists, so no value is created here.
        if (PlayerPrefs.HasKey("PlayerCash"))
        {
            PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + 20000);
        }
    }
}
