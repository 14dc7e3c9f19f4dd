/*
 * One button logs an UnlockedAchievement app event with a description parameter and no value to
 * sum. It then sets Status and adds a log line that includes the app id.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string logEvent = AppEventName.UnlockedAchievement;
                // A null value means the event carries no amount to sum.
                float? valueToSum = null;
                var eventParams = new Dictionary<string, object>();
                eventParams.Add(AppEventParameterName.Description, "Clicked 'Log AppEvent' button");
                FB.LogAppEvent(
                    logEvent,
                    valueToSum,
                    eventParams
                );
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
