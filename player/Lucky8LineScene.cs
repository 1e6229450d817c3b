// Scene 9 "Lucky8Line": the 3x3 reels with their 8 lines, the line bets and pays, the buttons (each its own collider;
// Big, Small and a second Take on the double-up panel), the card row and the card history, and blank art and sound.
using UnityEngine;

namespace Player
{
    public static class Lucky8LineScene
    {
        const string Chart = "NINE ALIKE x total bet: 0=2000 1=1000 2=750 3=600 4=500 5=400 6=300 7=200 8=100 9=50 / "
            + "THREE IN A LINE x line bet: 2=100 3=50 4=25 5=20 6=14 7=12 8=10 9=8 / 9-9-any x5, 9-any x2 / "
            + "1 ANYWHERE x total bet: 1=1 2=2 3=5 4=20 5=50 6=100 7=200 8=500";

        public static void Build()
        {
            var script = SceneKit.Add<Lucky8LineScript>("Lucky8LineScript");
            script.mainCamera = SceneKit.Camera();
            var dupbg = script.dupbg = SceneKit.Object("dupbg", null, false);

            script.betButtonRender = Button("BetButton", null, "txtBetBtn", out script.txtBetBtn);
            script.startButtonRender = Button("StartButton", null, "txtStartBtn", out script.txtStartBtn);
            script.chartButtonRender = Button("ChartButton", null, "txtChartBtn", out script.txtChartBtn);
            script.doubleUpButtonRender = Button("DoubleUpButton", null, "txtDupBtn", out script.txtDupBtn);
            script.takeButtonRender = Button("TakeButton", null, "txtTakeBtn", out script.txtTakeBtn);
            script.exitButtonRender = Button("ExitButton", null, "txtExitBtn", out script.txtExitBtn);
            script.bigButtonRender = Button("BigButton", dupbg.transform, "txtBigBtn", out script.txtBigBtn);
            script.smallButtonRender = Button("SmallButton", dupbg.transform, "txtSmallBtn", out script.txtSmallBtn);
            script.dUpTakeButtonRender = Button("TakeButton", dupbg.transform, "txtTakeDupBtn", out script.txtTakeDupBtn);

            var chart = SceneKit.Add<TextMesh>("pChart", null, false);
            chart.text = Chart;
            script.pChart = chart.gameObject;

            // the reels: a stopping reel (its animation and the symbol it shows) and a spinning one in each place
            for (int i = 0; i < 9; i++)
            {
                script.storyboardRenderer[i] = SceneKit.Picture("storyboardRenderer_" + i, null, false);
                script.storyboard[i] = script.storyboardRenderer[i].gameObject.AddComponent<Animation>();
                script.storyboard[i].clip = new AnimationClip { name = "storyboard_" + i };
                var spinning = SceneKit.Add<TextMesh>("slotRotation_" + i, null, false);
                spinning.text = "spinning";
                script.slotRotation[i] = spinning.gameObject;
            }
            // symbols 1 to 9, then symbol 0 (one picture piece for each place)
            for (int i = 0; i < 18; i++) script.imgLSUrl[i] = new Sprite { name = i < 9 ? (i + 1).ToString() : "0" };
            // suit-rank as the server sends them, then the joker
            for (int i = 0; i < 55; i++) script.cards[i] = new Sprite { name = i < 52 ? i / 13 + "-" + i % 13 : "joker" };
            script.orignalCardBg = new Sprite { name = "" };

            for (int i = 0; i < 8; i++)
            {
                script.betbox[i] = SceneKit.Object("betbox_" + i, null, false);
                script.txt_bet[i] = SceneKit.Add<TextMesh>("txt_bet_" + i, script.betbox[i].transform);
            }
            for (int i = 0; i < 9; i++)
            {
                script.pmtbox[i] = SceneKit.Add<SpriteRenderer>("pmtbox_" + i, null, false);
                script.txt_pmt[i] = SceneKit.Add<TextMesh>("txt_pmt_" + i, script.pmtbox[i].transform);
            }
            for (int i = 0; i < 5; i++) script.last5card[i] = SceneKit.Picture("last5card_" + i);
            for (int i = 0; i < 10; i++) script.cardbg[i] = SceneKit.Picture("cardbg_" + i, dupbg.transform, true);

            SceneKit.Fill(script, ("imgpmtOriginal", 10), ("imgpmtGlow", 10));
        }

        static SpriteRenderer Button(string name, Transform parent, string label, out TextMesh text)
        {
            var button = SceneKit.Add<SpriteRenderer>(name, parent);
            text = SceneKit.Add<TextMesh>(label, button.transform);
            return button;
        }
    }
}
