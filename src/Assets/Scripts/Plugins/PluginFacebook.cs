/*
 * Opens the game's page: it uses a native app deep link when a given Android package is installed,
 * otherwise the web page. Whether the package is installed is found by enumerating installed
 * packages through JNI.
 */
using UnityEngine;

public class PluginFacebook : MonoBehaviour
{
    public void Init()
    {
    }

    public void OpenPage() {
        if (checkPackageAppIsPresent("com.facebook.katana")){
            Application.OpenURL("fb://page/000000000000000");
        }else{
            Application.OpenURL("https://www.facebook.com/examplegamepage/");
        }
    }

    /// <summary>
    /// Walks the PackageManager's installed package list through JNI and returns true on the first
    /// entry whose packageName equals the argument. Each Java reference, including one per loop
    /// iteration, is released by its using declaration.
    /// </summary>
    private bool checkPackageAppIsPresent(string package) {
        using AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        using AndroidJavaObject appList = PackageManager.Call<AndroidJavaObject>("getInstalledPackages", new object[] { 0 });

        int num = appList.Call<int>("size");
        for (int i = 0; i < num; i++)
        {
            using AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", new object[] { i });
            string packageNew = appInfo.Get<string>("packageName");
            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
