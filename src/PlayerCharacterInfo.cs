/*
 * Serializable colour set of one character: rock, ice, waterfall, jump-indicator and background
 * colours. Background reads backgroundColor through ProfileManager.GetCharacter, and Scene fills
 * every field with a shade of one base colour.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCharacterInfo {

    public CharacterColors colors;

    [Serializable]
    public class CharacterColors {
        public Color rockColor;
        public Color lightRockColor;
        public Color rockLineColor;
        public Color iceColor;
        public Color iceOverlayColor;
        public Color iceSideColor;
        public Color darkIceColor;
        public Color waterfallColor;
        public Color waterfallOverlayColor;
        public Color indicatorRockColor;
        public Color indicatorIceColor;
        public Color backgroundColor;
    }
}
