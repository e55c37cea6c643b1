using Blazor3D.Objects;
using CropRecordsPCL.TD;
using JalmeDor.Core.Blazor.Managers;
using JalmeDor.Core.Blazor.ValueObjects;

namespace JalmeDor.Tests.Viewer3D;

public class Field3DMapTests
{
    [Fact]
    public async Task Build_MakesTheSceneOfASmallGrid()
    {
        var map = new Field3DMap(SmallField.Scene(), new LayerSet(true), SmallField.Settings());

        await map.Build(0);

        Assert.Equal(Field3DMapBuildState.Completed, map.State);
        MeshSet mesh = Assert.Single(map.ScenePrimary.Children.OfType<MeshSet>());
        float[] vertices = map.Buffers.VertexBuffers[mesh.Geometry.VertexBuffer];
        // 6 x 5 grid points (the 4 x 3 cells with a ring of empty ones) and 6 copies for each of
        // the 14 cells at the edge, where the sides are drawn.
        Assert.Equal(30 + 14 * 6, vertices.Length / 8);
        Assert.Equal(6 * 6, map.Buffers.LitIndexBuffers[Assert.Single(mesh.Geometry.IndexBuffersLit)].Length);
        Assert.Equal(14 * 6, map.Buffers.UnlitIndexBuffers[Assert.Single(mesh.Geometry.IndexBuffersUnlit)].Length);

        // 50 m east and 40 m north at 10 m a unit; heights stretched to 300 units a 10 ft range,
        // so the 110 ft cell stands 3.058 m above the lowest (less its 10 mm offset) times 3.
        var xs = Enumerable.Range(0, vertices.Length / 8).Select(i => vertices[i * 8]).ToList();
        var ys = Enumerable.Range(0, vertices.Length / 8).Select(i => vertices[i * 8 + 1]).ToList();
        var zs = Enumerable.Range(0, vertices.Length / 8).Select(i => vertices[i * 8 + 2]).ToList();
        Assert.Equal((0f, 5f), (xs.Min(), xs.Max()));
        Assert.Equal((-4f, 0f), (zs.Min(), zs.Max()));
        Assert.Equal(9.174f, ys.Max(), 3);
        Assert.Equal(30f, map.GridGeometry.VerticalScaling);
        Assert.Equal(ys.Max(), map.GridGeometry.FieldViewBox.Max.Y);
        Assert.Equal(SmallField.Xlo - 10, map.GridGeometry.RealWorldBoundingBox.Min.X);
    }

    [Fact]
    public async Task Build_SmoothedGridWithBlankMargin_StaysFiniteAndTrimmedToTheData()
    {
        var map = new Field3DMap(SmallField.Scene(blankMargin: 2), new LayerSet(true), new ViewportSettings { SmoothingLevel = 8 });

        await map.Build(0);

        MeshSet mesh = Assert.Single(map.ScenePrimary.Children.OfType<MeshSet>());
        float[] vertices = map.Buffers.VertexBuffers[mesh.Geometry.VertexBuffer];
        Assert.All(vertices, value => Assert.True(float.IsFinite(value)));
        Assert.True(float.IsFinite(map.GridGeometry.FieldViewBox.Max.Y));
        // The blanks stay blank, so the surface is the data's 4 x 3 cells, as unsmoothed.
        Assert.Equal(30 + 14 * 6, vertices.Length / 8);
        Assert.Equal(SmallField.Xlo - 10, map.GridGeometry.RealWorldBoundingBox.Min.X);
    }
}
