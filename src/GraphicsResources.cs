/*
 * Holds inspector-assigned sprites and colours for each node colour, and maps an Enums.ColorNode
 * value to a full-size sprite, a small sprite or a plain Color. A single static instance is
 * published in Awake, so other scripts reach it through GetInstance once this component has woken.
 * Each lookup is a chain of equality checks that ends in its own fallback.
 */
using UnityEngine;

public class GraphicsResources : MonoBehaviour {
    [Header("GAMEPLAY")]
    public Sprite color_sprite_grey;
    public Sprite color_sprite_green;
    public Sprite color_sprite_purple;
    public Sprite color_sprite_yellow;
    public Sprite color_sprite_pink;
    public Sprite color_sprite_red;
    public Sprite color_sprite_blue;
    public Sprite color_sprite_orange;
    [Space]
    public Sprite color_sprite_green_small;
    public Sprite color_sprite_pink_small;
    public Sprite color_sprite_purple_small;
    public Sprite color_sprite_yellow_small;
    public Sprite color_sprite_red_small;
    public Sprite color_sprite_blue_small;
    public Sprite color_sprite_orange_small;
    [Space]
    public Color color_green;
    public Color color_purple;
    public Color color_yellow;
    public Color color_pink;
    public Color color_red;
    public Color color_blue;
    public Color color_orange;

    [Header("UI")]
    private static GraphicsResources instance;

    public static GraphicsResources GetInstance() {
        return instance;
    }

    void Awake() {
        instance = this;
    }

    public Sprite GetSpriteByColor(Enums.ColorNode _colorNode) {
        // Each branch matches one enum value. A new colour needs a field and a branch in all three
        // lookups, or it silently gets that lookup's fallback.
        if(_colorNode == Enums.ColorNode.GREEN) {
            return color_sprite_green;
        }
        if(_colorNode == Enums.ColorNode.PURPLE) {
            return color_sprite_purple;
        }
        if(_colorNode == Enums.ColorNode.YELLOW) {
            return color_sprite_yellow;
        }
        if(_colorNode == Enums.ColorNode.PINK) {
            return color_sprite_pink;
        }
        if(_colorNode == Enums.ColorNode.ORANGE) {
            return color_sprite_orange;
        }
        if(_colorNode == Enums.ColorNode.RED) {
            return color_sprite_red;
        }
        if(_colorNode == Enums.ColorNode.BLUE) {
            return color_sprite_blue;
        }

        // Any value not matched above gets the grey sprite.
        return color_sprite_grey;
    }

    public Sprite GetSmallSpriteByColor(Enums.ColorNode _colorNode) {        
        if(_colorNode == Enums.ColorNode.GREEN) {
            return color_sprite_green_small;
        }
        if(_colorNode == Enums.ColorNode.PURPLE) {
            return color_sprite_purple_small;
        }
        if(_colorNode == Enums.ColorNode.YELLOW) {
            return color_sprite_yellow_small;
        }
        if(_colorNode == Enums.ColorNode.PINK) {
            return color_sprite_pink_small;
        }
        if(_colorNode == Enums.ColorNode.ORANGE) {
            return color_sprite_orange_small;
        }
        if(_colorNode == Enums.ColorNode.RED) {
            return color_sprite_red_small;
        }
        if(_colorNode == Enums.ColorNode.BLUE) {
            return color_sprite_blue_small;
        }

        // Unmatched values get the small green sprite, because no small grey sprite is declared
        // here.
        return color_sprite_green_small;
    }

    public Color GetColorByType(Enums.ColorNode _colorNode) {
        if(_colorNode == Enums.ColorNode.GREEN) {
            return color_green;
        }
        if(_colorNode == Enums.ColorNode.PURPLE) {
            return color_purple;
        }
        if(_colorNode == Enums.ColorNode.YELLOW) {
            return color_yellow;
        }
        if(_colorNode == Enums.ColorNode.PINK) {
            return color_pink;
        }
        if(_colorNode == Enums.ColorNode.ORANGE) {
            return color_orange;
        }
        if(_colorNode == Enums.ColorNode.RED) {
            return color_red;
        }
        if(_colorNode == Enums.ColorNode.BLUE) {
            return color_blue;
        }

        // Unmatched values get color_yellow, unlike the sprite lookups, which fall back to grey
        // and small green.
        return color_yellow;
    }
}
