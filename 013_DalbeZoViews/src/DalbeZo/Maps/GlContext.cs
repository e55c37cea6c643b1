/*
 * Abstract OpenGL context for SkiaSharp rendering: subclasses implement make-current, buffer
 * swapping, texture creation and release, and Dispose calls Destroy.
 */
using System;
using SkiaSharp;

namespace DalbeZo.Maps;

public abstract class GlContext : IDisposable
{
	public abstract void MakeCurrent();

	public abstract void SwapBuffers();

	public abstract void Destroy();

	public abstract GRGlTextureInfo CreateTexture(SKSizeI textureSize);

	public abstract void DestroyTexture(uint texture);

	public void Dispose() => Destroy();
}
