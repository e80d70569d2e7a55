using System.Linq;
using System.Reflection;
using Scooter.Repo.Shared.Tools;
using Xunit;

namespace Carsharing.Tests
{
    public class ClientRulesTests
    {
        [Fact]
        public void SetUrl_SwitchesEveryAddress()
        {
            var fields = typeof(Consts).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.Name.StartsWith("RestApi")).ToList();
            Consts.SetUrl("http://a/", "s1");
            Assert.All(fields, f => Assert.StartsWith("http://a/", (string)f.GetValue(null)));
            Consts.SetUrl("http://b/api/", "s2");
            Assert.All(fields, f => Assert.StartsWith("http://b/api/", (string)f.GetValue(null)));
            Assert.Equal(fields.Count, fields.Select(f => f.GetValue(null)).Distinct().Count());
            Assert.Equal("s2", Consts.SecretHash);
        }
    }
}
