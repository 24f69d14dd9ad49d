/*
 * Sets up fixed-function OpenGL state for a 2D graph view and paints it each frame. Init must run
 * first to enable blending and texturing. Paint then rebuilds the orthographic projection, clears
 * the colour buffer and calls the DrawBase and DrawOverlay hooks inside one saved modelview
 * matrix.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using G3D.Scripts.Base;

namespace LaserMeter.Controls.GLRenderer
{
    class GraphScript : Basic2DScript
    {        
        public override void Init()
        {
            GL.ShadeModel(ShadingModel.Smooth);

            GL.Enable(EnableCap.Multisample);
            GL.Enable(EnableCap.ColorMaterial);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.AlphaTest);
            GL.Enable(EnableCap.Blend);
            // Standard alpha blending, so the transparent parts of text and image textures show
            // what lies beneath them.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            GL.ClearColor(Color.White);
            GL.Color3(Color.White);
            
            GL.ActiveTexture(TextureUnit.Texture0);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
            // In Replace mode a bound texture's texels ignore the current GL colour, so untextured
            // drawing must unbind textures first.
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)TextureEnvMode.Replace);
        }

        protected virtual void DrawBase() { }
        protected virtual void DrawOverlay() { }

        private void UpdatePortMode()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Viewport(0, 0, fWidth, fHeight);
            GL.Ortho(IntRect.Left, IntRect.Right, IntRect.Bottom, IntRect.Top, fDepth, -fDepth);
            GL.MatrixMode(MatrixMode.Modelview);
        }

        public override void Paint()
        {
            UpdatePortMode();
            GL.Clear(ClearBufferMask.ColorBufferBit);
                GL.PushMatrix();
                    // The overlay is drawn after the base, so it lands on top.
                    DrawBase(); DrawOverlay();
                GL.PopMatrix();
        }

        public void StartPaint() { GL.PushMatrix(); }
        public void EndPaint() { GL.PopMatrix(); }

    }
}
