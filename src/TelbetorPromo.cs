/*
 * Static entry points for a promotion shown through an Android Java helper. RequestTelbetorPromo
 * shows it at most once per process, because showCount is static and nothing here resets it. The
 * GDPR queries return fixed values, and the square and callback methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class TelbetorPromo : MonoBehaviour
{
    private static int showCount = 0;

    public static bool FinishPromo = false;

    public static void RequestTelbetorPromo()
    {
        if(showCount != 0)
        {
            return;
        }
        showCount++;
        TelbetorPromotionAndroid.Show();
    }

    public static void FetchTelbetorSquare()
    {
       
    }

    public static void ShowTelbetorSquare(float positionX, float positionY)
    {

    }

    public static void RemoveTelbetorSquare()
    {

    }

    public static void OpenTelbetorGdprWindow()
    {

    }

    public static bool IsTelbetorCountryGdpr()
    {
        return false;
    }

    public static bool IsTelbetorGdprOptin()
    {
        return true;
    }

    public void interstitielDidLoad(string parameter)
    {
    }

    public void interstitielDidFailToLoad(string parameter)
    {
    }

    public void interstitielDidClose(string parameter)
    {
    }

    public void squareIsReady(string parameter)
    {
    }

    public void isGdpr(bool optin)
    {
    }

}

class TelbetorPromotionAndroid
{
    public static void Show()
    {
        // The Java class is looked up by name, and the using block disposes the wrapper after the
        // static showPromotion call.
        using (AndroidJavaClass generatedClass = new AndroidJavaClass("com.telbetor.promotion.Unity3d.Unity3dHelper"))
        {
            generatedClass.CallStatic("showPromotion");
        }
    }
}
