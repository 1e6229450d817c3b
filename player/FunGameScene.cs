// Scene 0 "FunGameScene": the login screen and the lobby, and on the first load the objects that persist.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class FunGameScene
    {
        /// <summary>Casino_Config's SocketServerURL: CASINO_SERVER, else the server stand-in on this machine.</summary>
        public static string ServerUrl = Environment.GetEnvironmentVariable("CASINO_SERVER") ?? "ws://127.0.0.1:3111/socket.io/?EIO=4&transport=websocket";

        /// <summary>
        /// Every SceneKit.Set here matches the field name exactly, private ones too, and throws
        /// MissingFieldException if LoginHendler has no such field.
        /// </summary>
        public static void Build()
        {
            var login = SceneKit.Add<LoginHendler>("LoginHendler");
            // The login and splash screens start inactive and the lobby (MainManu) starts active.
            var loginScreen = SceneKit.Object("LoginScreen", null, false);
            var mainManu = SceneKit.Object("MainManu");
            SceneKit.Set(login, "LoginScreen", loginScreen);
            SceneKit.Set(login, "MainManu", mainManu);
            SceneKit.Set(login, "SplashScreen", SceneKit.Object("SplashScreen", null, false));
            SceneKit.Set(login, "Input_UserName", SceneKit.Add<InputField>("Input_UserName", loginScreen.transform));
            SceneKit.Set(login, "Input_Password", SceneKit.Add<InputField>("Input_Password", loginScreen.transform));
            SceneKit.Set(login, "Rem_Pass_Toggle", SceneKit.Add<Toggle>("Rem_Pass_Toggle", loginScreen.transform));
            SceneKit.Set(login, "checkAuthButtonImage", SceneKit.Add<Image>("checkAuthButton", loginScreen.transform));
            SceneKit.Set(login, "resTxt", SceneKit.Add<Text>("resTxt"));
            // Passing MainManu's transform as parent puts the blank placeholders for
            // GKManuManager's unset fields under MainManu, so they hide along with it.
            SceneKit.Fill(mainManu.transform, mainManu.AddComponent<GKManuManager>());
            // When DontDestroyOnLoads.Inst is already set, as on a later load of this scene, the
            // persistent set is not built a second time.
            if (DontDestroyOnLoads.Inst == null) BuildPersistent();
        }

        // DontDestroyOnLoads keeps its object, with `data` (the managers) and `locationObject`, across scenes.
        static void BuildPersistent()
        {
            var keeper = SceneKit.Add<DontDestroyOnLoads>("DontDestroyOnLoads");
            // data and locationObject are made inactive, so the components added under them do not
            // run Awake until something activates them.
            var data = SceneKit.Object("data", keeper.transform, false);
            keeper.data = data;
            keeper.locationObject = SceneKit.Object("locationObject", keeper.transform, false);
            var location = keeper.locationObject.AddComponent<GKLocationHendler>();
            // No parent is given, so GKLocationHendler's placeholders are made at the scene root.
            SceneKit.Fill(location);
            SceneKit.Add<GS>("GS", data.transform);
            var config = SceneKit.Add<Casino_Config>("Casino_Config", data.transform);
            // The address is set while the object is still inactive, before any of its own startup
            // code runs.
            config.SocketServerURL = ServerUrl;
            var handler = SceneKit.Add<SocketHandler>("SocketHandler", data.transform);
            // The socket component sits on the handler's own object.
            handler.socket = handler.gameObject.AddComponent<SocketIO.SocketIOComponent>();
            // The event manager gets a direct reference to the location handler made above.
            SceneKit.Add<SocketEventManager>("SocketEventManager", data.transform).locationHendler = location;
            var receiver = SceneKit.Add<SocketEventReceiver>("SocketEventReceiver", data.transform);
            // SocketHandler's eventReceiver field is filled by reflection, so it works even if
            // that field is private.
            SceneKit.Set(handler, "eventReceiver", receiver);
            var go = receiver.gameObject;
            // All the game response components go on the receiver's single object, and each is
            // stored in the receiver field whose name is on its line.
            SceneKit.Set(receiver, "ABdata", go.AddComponent<ABSocketResponce>());
            SceneKit.Set(receiver, "FTdata", go.AddComponent<FunTargetResponce>());
            SceneKit.Set(receiver, "FRdata", go.AddComponent<FunRouletteResponce>());
            SceneKit.Set(receiver, "TFdata", go.AddComponent<TripleFunResponce>());
            SceneKit.Set(receiver, "SGWdata", go.AddComponent<SuperGoldenWheelResponce>());
            SceneKit.Set(receiver, "CheckerData", go.AddComponent<CheckerResponce>());
            SceneKit.Set(receiver, "BingoData", go.AddComponent<BingoResponce>());
            SceneKit.Set(receiver, "gaintJackpotData", go.AddComponent<GiantJackpotResponce>());
            SceneKit.Set(receiver, "lucky8lineData", go.AddComponent<Lucky8LineResponce>());
            SceneKit.Set(receiver, "noHoldData", go.AddComponent<NoHoldResponce>());
            SceneKit.Set(receiver, "championPokerData", go.AddComponent<ChampionPokerResponce>());
            SceneKit.Set(receiver, "jokerBonusData", go.AddComponent<JokerBonusResponce>());
            SceneKit.Set(receiver, "feverJokerBonusData", go.AddComponent<FeverJokerBonusResponce>());
            SceneKit.Set(receiver, "kenoData", go.AddComponent<KenoResponce>());
        }
    }
}
