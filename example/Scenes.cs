/*
 * Builds the three scenes the host can load, each as a builder that Engine.Load runs to create
 * fresh objects and wire their scripts' fields. Register stores the builders under 0 (Main Menu),
 * 12 (Loading) and 13 (Gameplay), and nothing is created until a load. The helpers make named
 * objects, optionally under a parent, and attach labels, ad panels, the car and its part holders,
 * pedals and controller options. All fields are set during the build, before the first frame calls
 * Awake and Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built in code the way the scene files would hold them, and
/// registered with the engine under the game's scene numbers.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // A file URL for ads/feed.xml beside the program. LanteVexADS resolves each icon address
        // against it, so relative icon paths point into the same folder. The stub WWW reads file
        // URLs through their local path.
        string feed = new Uri(Path.Combine(AppContext.BaseDirectory, "ads", "feed.xml")).AbsoluteUri;
        // The builder runs again on every load, so returning to a scene creates all its objects
        // anew.
        Engine.Scene(0, "Main Menu", () =>
        {
            GambitAdsInitialization ads = Make("AdsInit").AddComponent<GambitAdsInitialization>();
            ads.admobBannerID = "admob-banner-1";
            ads.admobInterID = "admob-inter-1";
            ads.admobNativeID = "admob-native-1";
            ads.admobRewardedID = "admob-rewarded-1";
            ads.unityID = "unity-1";
            ads.heyzapId = "heyzap-1";
            ads.vungleAppID = "vungle-app-1";
            ads.vunglePlacementID = "vungle-placement-1";
            Make("LanteVexADS").AddComponent<LanteVexADS>().adsFeedURL = feed;
            Make("Shop").AddComponent<IAPManager>();
            WebAD("MainMenuAD", GambitWebAD.placements.MainMenu);
            GambitWebRevolvingAD revolving = Make("RevolvingAD").AddComponent<GambitWebRevolvingAD>();
            (revolving.adContainer, revolving.icon_quad, revolving.heading, revolving.body) = AdPanel(revolving.gameObject);
            Promotion();
            ControllerOptions();
        });
        Engine.Scene(12, "Loading", () =>
        {
            Make("Loading").AddComponent<LoadingScript>().loadingTimer = 2;
            WebAD("LoadingAD", GambitWebAD.placements.Loading);
        });
        Engine.Scene(13, "Gameplay", () =>
        {
            General general = Make("General").AddComponent<General>();
            // Each panel is created and then hidden. GameObject.Find skips inactive objects, so
            // tap cannot reach a panel until a script activates it.
            general.quitPanel = Make("QuitPanel");
            general.quitPanel.SetActive(false);
            general.optionsPanel = Make("OptionsPanel");
            general.optionsPanel.SetActive(false);
            general.mainMenuLabel = Label("MainMenuLabel", "MAIN MENU");
            general.levelcompleteLabel = Label("LevelCompleteLabel", "");
            LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
            level.targetLabel = Label("TargetLabel", "");
            level.targetLabel2 = Label("CountdownLabel", "");
            Car();
            Pedal("Gas");
            Pedal("Brake").AddComponent<Brake>();
            ControllerOptions();
            WebAD("GameplayAD", GambitWebAD.placements.Gameplay);
            WebAD("PanelsAD", GambitWebAD.placements.Panels);
            Promotion();
        });
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // With no parent the null-conditional gives null, and the object stays at the top level.
        o.transform.parent = parent?.transform;
        return o;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>The player's car 1: its driving values, its own performance and the part holders.</summary>
    static void Car()
    {
        GameObject car = Make("Player");
        car.AddComponent<HR_PlayerHandler>();
        RCC_CarControllerV3 controller = car.AddComponent<RCC_CarControllerV3>();
        controller.maxspeed = 200;
        controller.highspeedsteerAngle = 10;
        controller.brake = 2000;
        // CarScript gets the body, four paint materials and seven part holders. Its maximum values
        // sit above the controller's starting ones: 260 over 200 speed, 20 over 10 steering, 3000
        // over 2000 brake.
        CarScript look = car.AddComponent<CarScript>();
        look.carIndex = 1;
        look.body = Make("Body", car);
        look.body.AddComponent<MeshRenderer>().material = new Material { name = "Factory" };
        look.colors = new[] { "Red", "Blue", "Black", "White" }.Select(n => new Material { name = n }).ToArray();
        look.spoiler = Parts("Spoiler", car);
        look.hood = Parts("Hood", car);
        look.neon = Parts("Neon", car);
        look.tyreFL = Parts("RimFL", car);
        look.tyreFR = Parts("RimFR", car);
        look.tyreRL = Parts("RimRL", car);
        look.tyreRR = Parts("RimRR", car);
        look.maxUpgradeSpeed = 260;
        look.maxUpgradeHandling = 20;
        look.maxUpgradeBrake = 3000;
    }

    static GameObject Parts(string name, GameObject car)
    {
        // Parts("Hood", car) gives a Hoods holder under the car with children Hood0 to Hood9. They
        // are added in order, so transform.GetChild(i) returns the part named with i.
        GameObject holder = Make(name + "s", car);
        for (int i = 0; i < 10; i++) Make(name + i, holder);
        return holder;
    }

    static GameObject Pedal(string name)
    {
        GameObject pedal = Make(name);
        pedal.AddComponent<Button>();
        pedal.AddComponent<Image>();
        pedal.AddComponent<RCC_UIController>();
        return pedal;
    }

    static void ControllerOptions()
    {
        foreach (HR_Controller_Type.controllerType type in Enum.GetValues<HR_Controller_Type.controllerType>())
        {
            string name = type.ToString();
            // Upper-cases only the first letter of the enum name, which is the name tap uses for
            // the option.
            GameObject option = Make(char.ToUpper(name[0]) + name.Substring(1));
            option.AddComponent<Button>();
            option.AddComponent<HR_Controller_Type>()._controllerType = type;
        }
    }

    static void WebAD(string name, GambitWebAD.placements placement)
    {
        GambitWebAD ad = Make(name).AddComponent<GambitWebAD>();
        ad.thisAdPlacement = placement;
        (ad.adContainer, ad.icon_quad, ad.heading, ad.body) = AdPanel(ad.gameObject);
    }

    static (GameObject, RawImage, Text, Text) AdPanel(GameObject owner)
    {
        // For an owner named LoadingAD this makes LoadingADPanel holding a RawImage, with
        // LoadingADHeading and LoadingADBody labels under it. All stay empty until an ad fills
        // them.
        GameObject panel = Make(owner.name + "Panel", owner);
        return (panel, panel.AddComponent<RawImage>(), Label(owner.name + "Heading", "", panel), Label(owner.name + "Body", "", panel));
    }

    static void Promotion()
    {
        // The Promotion object stays active so that FindObjectOfType, which skips inactive
        // objects, can find its GambitInter from LanteVexADS. Only its panel starts hidden.
        GambitInter promotion = Make("Promotion").AddComponent<GambitInter>();
        promotion.adContainer = Make("PromotionPanel", promotion.gameObject);
        promotion.interImage = promotion.adContainer.AddComponent<RawImage>();
        promotion.adContainer.SetActive(false);
    }
}
