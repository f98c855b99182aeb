/*
 * Colours the background material with the selected character's background colour, read through
 * the profile.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    [SerializeField]
    private Material material;

    public void SetBackgroundColor(int characterIndex) {
        material.color = Game.Profile.GetCharacter(characterIndex).colors.backgroundColor;
    }
}
