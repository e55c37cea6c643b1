// Stand-in for Blazor3D's Viewer component (Blazor3D is not served; the real one draws the scene
// with three.js in a browser view). It draws nothing: its calls complete at once, a screen
// capture is a blank image, and the pointer events are raised when its host reports them (the
// button and model click events are never raised).
using Blazor3D.Events;
using Blazor3D.Geometires.Lines;
using Blazor3D.Maths;
using Blazor3D.Objects;
using Blazor3D.Textures;
using SkiaSharp;

namespace Blazor3D.Viewers;

public class Viewer
{
    public event EventHandler ModelClicked;
    public event EventHandler UpButtonClicked;
    public event EventHandler DownButtonClicked;
    public event EventHandler OnMouseMove;
    public event EventHandler OnMouseClicked;
    public event EventHandler OnMouseScrolled;

    public Task UpdateScene() => Task.CompletedTask;

    public Task SetLegendsAsync(List<Sprite> legends) => Task.CompletedTask;

    public Task SetOrbitControlFloor(double floor) => Task.CompletedTask;

    public Task UpdateMeshTexture(Guid meshId, Texture texture) => Task.CompletedTask;

    public Task UpdateVertexBuffer(Guid bufferId, float[] vertexData) => Task.CompletedTask;

    public Task ScaleVertexBuffer(Guid bufferId, float fromScale, float toScale) => Task.CompletedTask;

    public Task ReplaceLineGeometryAsync(List<LineGeometry> lines, string fontName, int textSize) => Task.CompletedTask;

    /// <summary>
    /// The capture as a PNG data URL: a blank one-pixel image, since nothing is drawn.
    /// </summary>
    public Task<string> GetScreenCaptureAsync(bool showLegends, bool showNorth)
    {
        using var bitmap = new SKBitmap(1, 1);
        using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        return Task.FromResult("data:image/png;base64," + Convert.ToBase64String(data.ToArray()));
    }

    // What the host reports from the drawn view.
    public void ReportMouseMove(Vector3 position) => OnMouseMove?.Invoke(this, new MouseMovedOnSceneArgs { Vector = position });

    public void ReportMouseClick(Vector3 position) => OnMouseClicked?.Invoke(this, new MouseMovedOnSceneArgs { Vector = position });

    public void ReportMouseScroll(int direction) => OnMouseScrolled?.Invoke(this, new MouseScrolledOnSceneArgs { ScrollDirection = direction });
}
