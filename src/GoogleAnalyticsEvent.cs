/*
 * Unity component that sends one Google Analytics event hit, built from its category, action and
 * label fields with a value of 1, when a press ends.
 */
using GoogleAnalytics;
using UnityEngine;

public class GoogleAnalyticsEvent : MonoBehaviour {

    public string category;
    public string action;
    public string label;

    void Start () {
	}
	
    /// <summary>
    /// ボタンを離したときにイベントを送信する
    /// </summary>
    public void OnPress(bool isPressing) {
        // Only the false (released) call sends, so a press that calls this with true then false
        // sends one event.
        if (!isPressing) {
            print("GoogleAnalyticsEvent_Released");
            Client.CreateHit(GoogleAnalyticsHitType.EVENT);
            Client.SetEventCategory(category);
            Client.SetEventAction(action);
            Client.SetEventLabel(label);
            // Every release reports the fixed value 1.
            Client.SetEventValue(1);
            Client.Send();
        }
    }
}
