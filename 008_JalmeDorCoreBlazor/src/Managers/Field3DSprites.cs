using Blazor3D.Core;
using Blazor3D.Materials;
using Blazor3D.Objects;
using Blazor3D.Scenes;
using Blazor3D.Textures;
using CropRecordsPCL.TD;
using Microsoft.AspNetCore.Components;
using ReactiveUI;
using SkiaSharp;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// Manages the legend and touch-button sprites in the orthographic overlay scene.
/// </summary>
public class Field3DSprites(SceneOptions sceneOrthogonal)
{
    // Keep a unique id for the buttons, in case we want to add to the scene independently
    // of a full field rebuild.
    private static readonly Guid UpButtonId = Guid.NewGuid();
    private static readonly Guid DownButtonId = Guid.NewGuid();

    private SceneOptions Scene { get; } = sceneOrthogonal;

    public List<Sprite> Legends { get; private set; }
    public Sprite UpButton { get; private set; }
    public Sprite DownButton { get; private set; }

    public void BuildAll(LayerSet layerSet, bool reverseLegendOrder)
    {
        BuildLegends(layerSet, reverseLegendOrder);
        BuildButtons();
    }

    public void BuildLegends(LayerSet layerSet, bool reverseLegendOrder)
    {
        List<Sprite> sprites = [];
        const string SpriteLabel = "Legend";

        // Remove/clear any existing sprites from the scene that match our label
        Scene.Children = Scene.Children.Where(x => x.Name != SpriteLabel).ToList();

        // With no legend images Legends becomes an empty list rather than staying null.
        if (layerSet.LegendImages is null || layerSet.LegendImages.Count == 0)
        {
            Legends = sprites;
            return;
        }

        // In either order the image at the highest index is added last when reversed, and the one
        // at index 0 when not.
        if (reverseLegendOrder)
        {
            int lastIndex = layerSet.LegendImages.Count - 1;

            // If we are configured for reverse, the last index corresponds to the
            // 'top' texture, which we want to draw last (so it is composited above all other
            // textures).
            Sprite lastSprite = CreateLegendSprite(layerSet.LegendImages[lastIndex], SpriteLabel);

            // Iterate backward over the array until we get to but not including the last element
            for (var i = lastIndex - 1; i >= 0; i--)
            {
                sprites.Add(CreateLegendSprite(layerSet.LegendImages[i], SpriteLabel));
            }

            // Add the last sprite
            sprites.Add(lastSprite);
        }
        else
        {
            // We want to draw the first element last, so add the rest in order and it after them
            for (var i = 1; i < layerSet.LegendImages.Count; i++)
            {
                sprites.Add(CreateLegendSprite(layerSet.LegendImages[i], SpriteLabel));
            }

            sprites.Add(CreateLegendSprite(layerSet.LegendImages[0], SpriteLabel));
        }

        Legends = sprites;
        Scene.AddRange(Legends);
    }

    private Sprite CreateLegendSprite(ImageBuffer image, string name)
    {
        // Create sprite material using the bitmap
        string dataUrl = image.CreateDataUrl();
        SpriteMaterial spriteMaterial = CreateSpriteMaterial(dataUrl);

        var legend = new Sprite { Name = name, Material = spriteMaterial };

        return legend;
    }

    private void BuildButtons()
    {
        // Remove/clear any existing sprites
        Scene.Children = Scene.Children.Where(x => x?.Name != "UpButton" && x?.Name != "DownButton").ToList();

        UpButton = CreateButton("UpButton", Field3DAssets.TouchInputUp);
        UpButton.Uuid = UpButtonId;

        Scene.Add(UpButton);

        // The fixed Uuid key means a rebuild replaces any button already registered in
        // ClickableObjects.
        Scene.ClickableObjects[UpButton.Uuid] = UpButton;

        DownButton = CreateButton("DownButton", Field3DAssets.TouchInputDown);
        DownButton.Uuid = DownButtonId;

        Scene.Add(DownButton);

        Scene.ClickableObjects[DownButton.Uuid] = DownButton;
    }

    private Sprite CreateButton(string name, string dataUrl)
    {
        var button = new Sprite
        {
            Name = name,
            Material = CreateSpriteMaterial(dataUrl)
        };

        return button;
    }

    private SpriteMaterial CreateSpriteMaterial(string path)
    {
        var texture = new Texture { TextureUrl = path };

        // Transparent is set so the alpha in legend and button images shows through over the
        // scene.
        var position = new SpriteMaterial
        {
            Color = "white",
            Map = texture,
            Transparent = true
        };

        return position;
    }
}
