/*
 * Opens a rating or profile link when the rate button is clicked, using the Amazon URL when
 * isAmazon is set and the Android URL otherwise.
 */
using UnityEngine;

namespace TalroDor.ImpossibleCircle {
    public class ButtonRate : MonoBehaviour {
        public bool isAmazon;
        public string
            iosRateURL = "fb://profile/000000000000000",
            androidRateURL = "https://www.facebook.com/samplestudiopage",
            amazonRateURL = "https://www.facebook.com/samplestudiopage";
        public void OnClickedRate() {
            string rateURL = string.Empty;
            rateURL = androidRateURL;
            // The Amazon setting overrides the Android default chosen above.
            if (isAmazon) {
                rateURL = amazonRateURL;
            }
            Application.OpenURL(rateURL);
        }
    }
}
