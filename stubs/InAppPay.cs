// Stand-in for the billing service behind UI_Unlock: the unlock purchase is asked for and answered
// unpaid, so nothing is unlocked. No key, setting or start makes a purchase go through.
using UnityEngine;

public class InAppPay : MonoBehaviour
{
    public void Pay()
    {
        Debug.Log("InAppPay: the unlock purchase was not paid; nothing was bought.");
    }
}
