// Stands in for the Unity scene and prefab files: builds scenes "Start" and "Game" and the prefabs in code,
// with the objects, names, child order and serialized fields that the scripts look up.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Start", BuildStart);
        Engine.RegisterScene("Game", BuildGame);
        Engine.RegisterPrefab("Prefabs/FeelItem", BuildFeelItem);
        Engine.RegisterPrefab("Prefabs/NickItem", BuildNickItem);
    }

    static void BuildStart()
    {
        StartScene start = Make("Start", null).AddComponent<StartScene>();
        Make("捐助", start.transform).AddComponent<Text>().text = "感谢支持";
        MakeButton("NewGame", "新游戏", start.transform, start.NewGame);
        MakeButton("Continue", "继续游戏", start.transform, start.ContinueGame);
        MakeButton("Exit", "退出游戏", start.transform, start.ExitGame);
        MakeButton("Donate", "捐助", start.transform, start.JuanZhu);
    }

    static void BuildGame()
    {
        GameObject game = Make("Game", null);
        GameFacade facade = game.AddComponent<GameFacade>();
        UIManager ui = game.AddComponent<UIManager>();
        game.AddComponent<CtrlManager>();

        Transform top = Make("Top", null).transform;
        foreach (string balance in new[] { "people", "army", "polity", "money" })
        {
            Transform bar = Make(balance, top).transform;
            Make("Slider", bar).AddComponent<Slider>();
            Make("Text", Make("LifeIcon", bar).AddComponent<Image>().transform).AddComponent<Text>();
        }

        Transform panel = Make("Panel", null).transform;
        // As on a screen-space canvas, the panel's centre is the screen's centre.
        panel.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Transform cards = Make("Cards", panel).transform;
        for (int i = 0; i < 3; i++)
        {
            GameObject card = Make("Card" + i, cards);
            CardUI cardUI = card.AddComponent<CardUI>();
            card.AddComponent<DragUI>();
            cardUI.icon = Make("Icon", card.transform).AddComponent<Image>();
            cardUI.name = Make("Name", card.transform).AddComponent<Text>();
            cardUI.desc = Make("Desc", card.transform).AddComponent<Text>();
        }
        Transform hint = Make("Hint", panel).transform;
        Make("Decide", hint).AddComponent<Text>();
        Make("Effects", hint).AddComponent<Text>();

        Transform mission = Make("Mission", null).transform;
        foreach (string name in new[] { "FeelPanel", "NickPanel" })
        {
            GameObject popup = Make(name, mission);
            popup.AddComponent<Image>();
            ((RectTransform)popup.transform).rect = new Rect { height = 1200 };
            Make("Items", popup.transform);
            MakeButton(name + "Button", name == "FeelPanel" ? "百官" : "称号", null, () => ui.ChangeUIActive(name));
        }

        Transform down = Make("Down", null).transform;
        Make("Nick", down).AddComponent<Text>();
        Make("Time", down).AddComponent<Text>();

        GameObject toast = Make("Toast", null);
        toast.AddComponent<Text>();
        Make("Background", toast.transform).AddComponent<Image>();
        Make("Text", toast.transform).AddComponent<Text>();

        GameObject gameOver = Make("GameOver", null);
        gameOver.AddComponent<Image>();
        gameOver.SetActive(false);
        TitleUI titleUI = Make("Popup", gameOver.transform).AddComponent<TitleUI>();
        Button[] buttons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            buttons[i] = MakeButton("Button" + i, "", titleUI.transform, () => titleUI.Execute(index));
            buttons[i].gameObject.SetActive(false);
        }
        Serialize(titleUI, "title", Make("Title", titleUI.transform).AddComponent<Text>());
        Serialize(titleUI, "content", Make("Content", titleUI.transform).AddComponent<Text>());
        Serialize(titleUI, "btns", buttons);

        GameObject sound = Make("Sound", null);
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        Serialize(soundManager, "musicAudio", sound.AddComponent<AudioSource>());
        Serialize(soundManager, "soundAudio", sound.AddComponent<AudioSource>());
        Button soundButton = MakeButton("SoundButton", "", null, soundManager.OnClick);
        Serialize(soundManager, "soundBtn", soundButton);
        Serialize(soundManager, "sprites", new[] { Resources.Load<Sprite>("Sprites/SoundOn"), Resources.Load<Sprite>("Sprites/SoundOff") });

        Serialize(facade, "soundManager", soundManager);
        Serialize(ui, "top", top);
        ui.panel = panel;
        Serialize(ui, "mission", mission);
        Serialize(ui, "down", down);
        Serialize(ui, "toast", toast.transform);
        Serialize(ui, "gameOver", gameOver.transform);
    }

    static GameObject BuildFeelItem()
    {
        GameObject item = Make("FeelItem", null);
        FeelItemUI feelItem = item.AddComponent<FeelItemUI>();
        feelItem.name = Make("Name", item.transform).AddComponent<Text>();
        feelItem.desc = Make("Desc", item.transform).AddComponent<Text>();
        feelItem.feel = Make("Feel", item.transform).AddComponent<Text>();
        return item;
    }

    static GameObject BuildNickItem()
    {
        GameObject item = Make("NickItem", null);
        NickItemUI nickItem = item.AddComponent<NickItemUI>();
        item.AddComponent<LongPointUI>();
        nickItem.icon = Make("Icon", item.transform).AddComponent<Image>();
        nickItem.name = Make("Name", item.transform).AddComponent<Text>();
        nickItem.hint = Make("Hint", item.transform).AddComponent<Text>();
        nickItem.finishIcon = Resources.Load<Sprite>("Sprites/Finished");
        nickItem.unfinishIcon = Resources.Load<Sprite>("Sprites/Unfinished");
        return item;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    static Button MakeButton(string name, string label, Transform parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        Make("Text", button.transform).AddComponent<Text>().text = label;
        return button;
    }

    /// <summary>Sets a serialized private field, as Unity's loader does.</summary>
    static void Serialize(object target, string field, object value)
    {
        // Only non-public instance fields are found, so a public field such as UIManager.panel is
        // set directly. Unity's loader skips a serialized name that matches no field, but here a
        // wrong name makes GetField return null and SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
