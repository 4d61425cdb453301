using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A game on the stand-in engine: the harbour scene as the host loads it, what a player does
/// (Fire, buttons, the pointer, frames) and the screen printed after each command.
/// </summary>
public class Game
{
    public const float Frame = .02f;
    public const string Usage = "commands: click | press N | hover N | leave | wait | quit (N: a button's number)";

    private GameObject pointedAt;

    /// <summary>
    /// Builds the harbour with this starting line (none: it opens on the scene menu), registers the
    /// island's scene, and runs the first frame.
    /// </summary>
    public Game(DialogueLine startingLine)
    {
        Host.Reset();
        Host.RegisterScene(Story.island.areaName,
            () => Stage.Build(Story.islandOptions, null, Story.islandTheme, Story.islandShore));
        Stage.Build(Story.harbourOptions, startingLine, Story.theme, Story.harbour);
        Host.RunFrame(Frame);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public VariablesAndItems Variables => Find<VariablesAndItems>("VariableManager");
    public string Speaker => Find<TextMeshProUGUI>("Speaker").text;
    public string Text => Find<TextMeshProUGUI>("Text").text;
    public SpriteRenderer Character => Find<SpriteRenderer>("Character");
    public SpriteRenderer Background => Find<SpriteRenderer>("Background");
    public AudioSource Music => Find<AudioSource>("Music Manager");
    public Sprite HeldItem => Find<Image>("Held Item").sprite;
    public bool FireHeld => Find<UIController>("UI").clickIsPressed;

    /// <summary>
    /// The choice panel's buttons, in order.
    /// </summary>
    public List<GameObject> Buttons => Children("Choice Panel");

    public List<string> Labels => Buttons.Select(button => button.GetComponent<TextMeshProUGUI>().text).ToList();

    /// <summary>
    /// The item previews shown under ItemSpawnLocation.
    /// </summary>
    public List<Sprite> Previews => Children("ItemSpawnLocation").Select(preview => preview.GetComponent<Image>().sprite).ToList();

    static List<GameObject> Children(string name)
    {
        Transform parent = GameObject.Find(name).transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToList();
    }

    /// <summary>
    /// Presses Fire for one frame, then releases it.
    /// </summary>
    public void Click()
    {
        Host.PressFire();
        Host.RunFrame(Frame);
        Console.WriteLine("fire held: " + FireHeld);
        Host.ReleaseFire();
    }

    public void Press(int number)
    {
        Buttons[number - 1].GetComponent<Button>().onClick.Invoke();
        Host.RunFrame(Frame);
    }

    public void Hover(int number)
    {
        pointedAt = Buttons[number - 1];
        pointedAt.GetComponent<IPointerEnterHandler>().OnPointerEnter(null);
        Host.RunFrame(Frame);
    }

    public void Leave()
    {
        pointedAt?.GetComponent<IPointerExitHandler>()?.OnPointerExit(null);
        pointedAt = null;
        Host.RunFrame(Frame);
    }

    /// <summary>
    /// Runs frames until no coroutine is left, 60 seconds of game time at most.
    /// </summary>
    public void Wait()
    {
        for (int frame = 0; frame < 60 / Frame; frame++)
        {
            Host.RunFrame(Frame);
            if (Host.Coroutines == 0)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Runs one typed command and returns the screen, or the usage line for a wrong command.
    /// </summary>
    public string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number = 0;
        bool numbered = words.Length == 2 && int.TryParse(words[1], out number) && number >= 1 && number <= Buttons.Count;
        switch (words.Length == 1 ? words[0] : numbered ? words[0] + " N" : "")
        {
            case "click":
                Click();
                break;
            case "press N":
                Press(number);
                break;
            case "hover N":
                Hover(number);
                break;
            case "leave":
                Leave();
                break;
            case "wait":
                Wait();
                break;
            default:
                return Usage;
        }
        return Screen();
    }

    public string Screen()
    {
        return "+----\n"
            + "| background: " + Show(Background) + "   character: " + Show(Character) + "\n"
            + "| " + Speaker + ": " + Text + "\n"
            + string.Concat(Labels.Select((label, i) => "|   " + (i + 1) + ". " + label + "\n"))
            + "| held item: " + Name(HeldItem) + "   preview: "
            + (Previews.Count == 0 ? "none" : string.Join(", ", Previews.Select(Name))) + "\n"
            + "+----";
    }

    static string Show(SpriteRenderer renderer)
    {
        return Name(renderer.sprite) + " (alpha " + renderer.color.a.ToString("0.00", CultureInfo.InvariantCulture) + ")";
    }

    static string Name(Sprite sprite)
    {
        return sprite == null ? "none" : sprite.name;
    }
}
