/*
 * Builds one scene's objects under the exact names that Game and the scripts look up with
 * GameObject.Find, then fills their fields through Set the way a scene file would. Game calls
 * Build for the harbour and registers a call for the island, so it runs again after a scene load.
 * A script added to a live object gets Awake and OnEnable at once but Start only on the next
 * RunFrame, so every field set here after AddComponent is in place before Start.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of a scene: builds the objects and prefabs that the scripts look up, and sets
/// their serialized fields as the scene file would.
/// </summary>
public static class Stage
{
    public static void Build(SceneOptions options, DialogueLine startingLine, AudioClip music, Sprite background)
    {
        // The VariableManager carries over from the scene before, so it is made once only.
        if (GameObject.Find("VariableManager") == null)
        {
            VariablesAndItems variables = new GameObject("VariableManager").AddComponent<VariablesAndItems>();
            variables.items = new List<Item>();
            variables.keys = new List<Key>();
            variables.areas = new List<Area>();
            // Inventory, travel and areas are offered in every scene from here; Story.Menu gives
            // each scene only its own options.
            variables.genericOptions = new[] { Story.inventory, Story.travel, Story.areas };
        }
        new GameObject("ScreenManager").AddComponent<ScreenMenu>().sceneOptions = options;
        AudioManager("Effects Manager", null);
        AudioManager("Music Manager", music);
        new GameObject("ItemSpawnLocation");
        GameObject heldItem = new GameObject("Held Item");
        heldItem.AddComponent<Image>();
        heldItem.AddComponent<ItemImage>();
        new GameObject("UI").AddComponent<UIController>();

        SpriteRenderer backgroundRenderer = new GameObject("Background").AddComponent<SpriteRenderer>();
        backgroundRenderer.sprite = background;
        DialogueManager dialogue = new GameObject("Dialogue").AddComponent<DialogueManager>();
        dialogue.startingLine = startingLine;
        Set(dialogue, "textComponent", new GameObject("Text").AddComponent<TextMeshProUGUI>());
        Set(dialogue, "speaker", new GameObject("Speaker").AddComponent<TextMeshProUGUI>());
        Set(dialogue, "choicePanel", new GameObject("Choice Panel"));
        // CharSprite and background take GameObjects, not renderers, so the renderer's gameObject
        // is passed.
        Set(dialogue, "CharSprite", new GameObject("Character").AddComponent<SpriteRenderer>().gameObject);
        Set(dialogue, "background", backgroundRenderer.gameObject);
        Set(dialogue, "buttonPrefab", Prefab<ChoiceManager>("choiceButton", "choiceName"));
        Set(dialogue, "optionPrefab", Prefab<OptionManager>("optionButton", "optionName"));
        GameObject itemPrefab = Prefab<ItemManager>("itemButton", "itemName");
        // The preview is marked a prefab before its Image is added, so it never sits in the scene
        // and becomes the item prefab's spritePrefab.
        GameObject preview = new GameObject("Preview");
        Host.MarkPrefab(preview);
        preview.AddComponent<Image>();
        Set(itemPrefab.GetComponent<ItemManager>(), "spritePrefab", preview);
        Set(dialogue, "itemPrefab", itemPrefab);
        Set(dialogue, "locationPrefab", Prefab<LocationManager>("locationButton", "locationName"));
        Set(dialogue, "areaPrefab", Prefab<AreaManager>("areaButton", "areaName"));
        // BackToMenu's button field is named optionButton; it has no label field, so null skips
        // the label and its text is set to Back directly.
        GameObject back = Prefab<BackToMenu>("optionButton", null);
        back.GetComponent<TextMeshProUGUI>().text = "Back";
        Set(dialogue, "backToMenu", back);
    }

    static void AudioManager(string name, AudioClip clip)
    {
        GameObject manager = new GameObject(name);
        manager.AddComponent<AudioSource>();
        AudioManager audio = manager.AddComponent<AudioManager>();
        // The manager field points at the audio manager's own object; the Effects Manager gets a
        // null clip and the Music Manager gets the scene's music.
        Set(audio, "manager", manager);
        audio.clip = clip;
    }

    /// <summary>
    /// A button prefab tagged "Option", its script wired to its own Button, label and sounds.
    /// </summary>
    static GameObject Prefab<T>(string button, string label) where T : MonoBehaviour, new()
    {
        GameObject prefab = new GameObject(typeof(T).Name);
        // MarkPrefab must come before AddComponent<T>: Attach skips Awake and OnEnable on prefab
        // objects, and the prefab leaves the scene, so Find and RunFrame never reach it.
        Host.MarkPrefab(prefab);
        // Instantiate copies the tag, so every live button made from these prefabs can be found
        // with FindGameObjectsWithTag("Option").
        prefab.tag = "Option";
        T script = prefab.AddComponent<T>();
        Set(script, button, prefab.AddComponent<Button>());
        TextMeshProUGUI text = prefab.AddComponent<TextMeshProUGUI>();
        if (label != null)
        {
            Set(script, label, text);
        }
        Set(script, "hover", Story.hover);
        Set(script, "click", Story.click);
        return prefab;
    }

    /// <summary>
    /// Sets a serialized field, private or not, as the scene file does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // GetField looks only at the runtime type's instance fields, not at private fields of base
        // classes, and returns null for a name it lacks, so SetValue then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(target, value);
    }
}
