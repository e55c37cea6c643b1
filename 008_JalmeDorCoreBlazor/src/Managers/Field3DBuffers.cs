using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Core.Blazor.Managers;

/// <summary>
/// The buffers the viewer draws the field from, each under its own id: the grid's vertices, and
/// the index buffers of the lit surface and of the unlit sides, one per chunk.
/// </summary>
public class Field3DBuffers(Field3DGridGeometry gridGeometry, ViewportSettings viewportSettings)
{
    private Field3DGridGeometry GridGeometry { get; } = gridGeometry;
    private ViewportSettings ViewportSettings { get; } = viewportSettings;

    public Guid Vertex { get; private set; }
    public Dictionary<Guid, float[]> VertexBuffers { get; } = new();
    public Dictionary<Guid, uint[]> LitIndexBuffers { get; } = new();
    public Dictionary<Guid, uint[]> UnlitIndexBuffers { get; } = new();

    public void Build()
    {
        Vertex = Guid.NewGuid();
        UpdateVertexBuffer();
        foreach (uint[] indices in GridGeometry.SurfaceMeshes.Where(x => x.Length > 0))
            LitIndexBuffers.Add(Guid.NewGuid(), indices);
        if (ViewportSettings.ShowSidesModel)
            foreach (uint[] indices in GridGeometry.SideMeshes.Where(x => x.Length > 0))
                UnlitIndexBuffers.Add(Guid.NewGuid(), indices);
    }

    public void UpdateVertexBuffer()
    {
        VertexBuffers[Vertex] = GridGeometry.VertexData;
    }
}
