/*
 * Cheating reports whether the device clock setting passes a check. Any platform other than
 * Android returns true, Android without a network returns false, and Android with a network
 * returns whether the system "auto_time" setting is on. The setting is read through Unity's Java
 * bridge, from Settings.Global above SDK 16 and from Settings.System otherwise.
 */
using System;
using UnityEngine;

public class TimeManagement : MonoBehaviour
{
    public static TimeManagement instance;

    void Awake()
    {
        instance = this;
    }

    public bool Cheating()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Returns true both when auto time is on and when the setting could not be read,
                // because the readers below return true on any exception.
                if (CheckAutoTime())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    private bool CheckAutoTime()
    {
        if (getSDKInt() > 16)
        {
            return CheckAutoTimeMethodNew();
        }
        else
        {
            return CheckAutoTimeMethodOld();
        }
    }

    private bool CheckAutoTimeMethodNew()
    {
        try
        {
            AndroidJavaClass actUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = actUnity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass providerSettings = new AndroidJavaClass("android.provider.Settings$Global");
            // getInt without a default throws when the key is missing; that lands in the catch and
            // counts as on.
            int result = providerSettings.CallStatic<int>("getInt", activity.Call<AndroidJavaObject>("getContentResolver"), "auto_time");
            if(result == 0)
            {
                return false;               
            }
            else
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            return true; 
        }
    }

    private bool CheckAutoTimeMethodOld()
    {
        try
        {
            AndroidJavaClass actUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = actUnity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass providerSettings = new AndroidJavaClass("android.provider.Settings$System");
            int result = providerSettings.CallStatic<int>("getInt", activity.Call<AndroidJavaObject>("getContentResolver"), "auto_time");
            if (result == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            return true;
        }
    }

    private int getSDKInt()
    {
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            // Android only; CheckAutoTime reaches this only after Cheating has checked the
            // platform.
            Debug.Log(version.GetStatic<int>("SDK_INT"));
            return version.GetStatic<int>("SDK_INT");
        }
    }
}
