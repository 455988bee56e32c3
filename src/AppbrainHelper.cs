using UnityEngine;

public class AppbrainHelper : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        AppLift.AppBrain.Init();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Android back button arrives as Escape; KeyUp fires once per press.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            AppLift.AppBrain.GetAds().ShowInterstitial(true);
        }
    }
}
