/*
 * Drives one phone session through the main page, checking the start texts and opening and closing
 * the version popup and the side menus. Each Do step is followed by reading the Screen text it
 * rendered.
 */
using Xunit;

namespace Carsharing.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_MainPageTextsPopupAndMenus()
        {
            using (var phone = new PhoneSession())
            {
                Assert.StartsWith("== MainPage", phone.Screen);
                Assert.Contains("LabelMyAccount \"MOJE KONTO\"", phone.Screen);
                phone.Do("tap ShowVersionInfo");
                Assert.Contains("labelHeaderInfo \"Wersja\"", phone.Screen);
                Assert.Contains("LabelCurrentAppVersion \"Aktualna wersja  19.04.25\"", phone.Screen);
                phone.Do("tap HidePopup");
                Assert.DoesNotContain("LabelCurrentAppVersion", phone.Screen);
                phone.Do("tap OnSlideLanguage");
                Assert.Contains("[OnUkClick]", phone.Screen);
                phone.Do("tap OnSlideMenu");
                Assert.Contains("ButtonRegulations \"TWOJE ZGODY\"", phone.Screen);
                // One close action hides the language and slide menus together, so neither the
                // language option nor the regulations button may remain.
                phone.Do("tap OnCloseMenus");
                Assert.DoesNotContain("[OnUkClick]", phone.Screen);
                Assert.DoesNotContain("ButtonRegulations", phone.Screen);
            }
        }
    }
}
