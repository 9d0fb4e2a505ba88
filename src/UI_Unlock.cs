using UnityEngine;

public class UI_Unlock : MonoBehaviour
{
    public InAppPay InAppPay;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //解锁界面是否/按钮
    public void UI_Unlock_Yes()
    {
        // The prompt is hidden before Pay so the purchase flow is not covered by it.
        Canvas mCanvasUnlock = this.gameObject.GetComponentInChildren<Canvas>();
        mCanvasUnlock.enabled = false;
        InAppPay.Pay();
    }
    public void UI_Unlock_No()
    {
        Canvas mCanvasUnlock = this.gameObject.GetComponentInChildren<Canvas>();
        mCanvasUnlock.enabled = false;

    }
}
