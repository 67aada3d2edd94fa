/*
 * Hides the unlock panel and its black backdrop on a left mouse press or touch while the panel is
 * active, so one tap dismisses both.
 */
using UnityEngine;

public class UnlockedOver : MonoBehaviour {

    public GameObject _BlackBack;

    //解锁的那个panel
    public GameObject UnlockedPanel;

    //点击时将panel隐藏掉（处理穿透事件）
    private void Update()
    {
        //处理鼠标穿透;
        if (Input.GetMouseButtonDown(0))
        {
            print("Click");
            if (UnlockedPanel.active)
            {
                UnlockedPanel.SetActive(false);
                _BlackBack.SetActive(false);
            }
        }
        
    }
}
