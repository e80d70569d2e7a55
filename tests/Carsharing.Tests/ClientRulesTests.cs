/*
 * Checks rules of the shared client library. Consts.SetUrl rewrites every RestApi address and the
 * secret hash. Register overwrites the caller's secret hash. Some calls take the hash from Consts
 * and others from the IdentityToken passed in. An HTTP failure gives null. Each async test runs
 * against its own LibrarySession, whose constructor points Consts at a fresh stub server.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.ScooterServices.GetAllMapObjects;
using Scooter.Repo.ScooterServices.Register;
using Scooter.Repo.Shared.Tools;
using Xunit;

namespace Carsharing.Tests
{
    public class ClientRulesTests
    {
        [Fact]
        public void SetUrl_SwitchesEveryAddress()
        {
            // Reflection picks every public static field whose name starts with RestApi, so an
            // address added later is checked without changing this test.
            var fields = typeof(Consts).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.Name.StartsWith("RestApi")).ToList();
            Consts.SetUrl("http://a/", "s1");
            Assert.All(fields, f => Assert.StartsWith("http://a/", (string)f.GetValue(null)));
            Consts.SetUrl("http://b/api/", "s2");
            Assert.All(fields, f => Assert.StartsWith("http://b/api/", (string)f.GetValue(null)));
            // The count of distinct values must equal the field count: no two addresses may end up
            // as the same string after the switch.
            Assert.Equal(fields.Count, fields.Select(f => f.GetValue(null)).Distinct().Count());
            Assert.Equal("s2", Consts.SecretHash);
        }

        [Fact]
        public async Task Register_ReplacesTheCallersSecretHash()
        {
            using (var s = new LibrarySession())
            {
                var request = new StartRegisterRequest { Email = "nowy@example.com", Password = "x1", ConfirmPassword = "x1", SecretHash = "mine",
                    AcceptPrivate = true, AcceptRegulation = true, AcceptPrzetwarzanie = true };
                Assert.False((await s.Client.Register(request)).ErrorInfo.IsError);
                // The request's own hash "mine" is replaced by Consts.SecretHash, which
                // LibrarySession set to the server's hash.
                Assert.Equal(s.Server.SecretHash, request.SecretHash);
            }
        }

        [Fact]
        public async Task SecretHash_WrongOneRefused_GetDeviceInfoByNumberTakesTheTokens()
        {
            using (var s = new LibrarySession())
            {
                // This token is built while Consts still holds the right hash, before the SetUrl
                // call below.
                var right = new IdentityToken { SecretHash = Consts.SecretHash };
                Assert.Equal("Wrong secret hash.", (await s.Client.GetAllMapObjects(new GetAllMapObjectsRequest { SecretHash = "wrong" })).ErrorInfo.ErrorMessage);
                // With a wrong hash in Consts, GetServicePoint fails. GetDeviceInfoByNumber still
                // succeeds because it uses the hash carried by the token.
                Consts.SetUrl(s.Server.BaseUrl, "wrong");
                Assert.True((await s.Client.GetServicePoint(1)).ErrorInfo.IsError);
                Assert.Equal("101", (await s.Client.GetDeviceInfoByNumber("101", right)).DeviceInfo.DeviceNumber);
                Consts.SetUrl(s.Server.BaseUrl, s.Server.SecretHash);
                // The reverse case: right hash in Consts, wrong hash in the token, so the call
                // fails.
                Assert.True((await s.Client.GetDeviceInfoByNumber("101", new IdentityToken { SecretHash = "wrong" })).ErrorInfo.IsError);
            }
        }

        [Fact]
        public async Task HttpError_GivesNull()
        {
            using (var s = new LibrarySession())
            {
                // A path that does not exist on the server makes the client return null instead of
                // a response with ErrorInfo set.
                Consts.SetUrl(s.Server.Url + "none/", s.Server.SecretHash);
                Assert.Null(await s.Client.GetAllMapObjects());
            }
        }
    }
}
