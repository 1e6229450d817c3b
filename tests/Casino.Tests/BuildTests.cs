/*
 * Drives the real scenes through Client to check two small paths. The login screen's typed user
 * name and password must reach the AppLunchDetails request along with the "pc" device type. A
 * single bet spot must show its stake and then clear it.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Casino.Tests
{
    public class BuildTests
    {
        [Fact]
        public void LoginRequestCarriesTheTypedIdPasswordAndDeviceType()
        {
            var client = new Client();
            client.Do("type Input_UserName 10000001");
            client.Do("type Input_Password pass1");
            client.Do("press LoginHendler.LOGIN");
            var data = client.Request("AppLunchDetails");
            Assert.Equal("\"10000001\"", data.GetField("user_name").ToString());
            Assert.Equal("\"pass1\"", data.GetField("password").ToString());
            Assert.Equal("\"pc\"", data.GetField("device_type").ToString());
        }

        [Fact]
        public void BetColliderDetailsShowsAValueOnItsSpotAndResetsOnZero()
        {
            Host.Reset();
            // The spot is only switched active once its label, renderer and text transform are all
            // wired.
            var spot = SceneKit.Add<BetColliderDetails>("spot", null, false);
            var text = SceneKit.Add<TextMesh>("value", spot.transform);
            text.transform.localPosition = new Vector3(0, 1, 0);
            spot.numberTextTransform = text.transform;
            spot.betTextValue = text;
            spot.colliderBetRender = spot.gameObject.AddComponent<SpriteRenderer>();
            spot.colliderBetRender.enabled = false;
            spot.gameObject.SetActive(true);

            // A stake of 50 shows as text, turns the renderer on and lifts the label from its set
            // height of 1 to 1.4. Zero clears the text, hides the renderer and puts the label back
            // at 1.
            spot.updateOnHundresSwitch(50);
            Assert.Equal("50", text.text);
            Assert.True(spot.colliderBetRender.enabled);
            Assert.Equal(1.4f, text.transform.localPosition.y, 3);

            spot.updateOnHundresSwitch(0);
            Assert.Equal("", text.text);
            Assert.False(spot.colliderBetRender.enabled);
            Assert.Equal(1f, text.transform.localPosition.y, 3);
        }
    }
}
