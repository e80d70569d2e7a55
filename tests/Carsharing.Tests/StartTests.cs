using Xunit;

namespace Carsharing.Tests
{
    public class StartTests
    {
        [Fact]
        public void App_StartsOnMainPageWithPolishTexts()
        {
            using (var phone = new PhoneSession())
            {
                Assert.StartsWith("== MainPage", phone.Screen);
                Assert.Contains("LabelMap \"MAPA\"", phone.Screen);
                Assert.Contains("LabelMyAccount \"MOJE KONTO\"", phone.Screen);
                phone.Do("tap ShowVersionInfo");
                Assert.Contains("labelHeaderInfo \"Wersja\"", phone.Screen);
                Assert.Contains("LabelCurrentAppVersion \"Aktualna wersja  19.04.25\"", phone.Screen);
            }
        }
    }
}
