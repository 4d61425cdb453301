/*
 * Asset for a scene menu: the typed sceneLine, its speed, sprite and buttons.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Option", menuName = "Scenes/SceneOptions")]
public class SceneOptions : ScriptableObject
{
    public string sceneLine;
    public float textSpeed;
    public Sprite initialCharSprite;
    public Option[] options;
}
