using System;
using System.Runtime.InteropServices;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace Extension
{
    static class GLDebug
    {
        /// <summary>
        /// Held here so the collector never frees the callback the driver calls.
        /// </summary>
        private static DebugProc mProc;

        /// <summary>
        /// Routes the current context's debug messages to System.Diagnostics.Debug. Without a
        /// current context, or where the context lacks KHR_debug, nothing happens.
        /// </summary>
        public static void setupDebugOutput()
        {
            if (GraphicsContext.CurrentContext == null) return;
            string Ext = GL.GetString(StringName.Extensions);
            if (Ext == null || !Ext.Contains("GL_KHR_debug")) return;
            mProc = (Source, Type, Id, Severity, Length, Message, UserParam) =>
                System.Diagnostics.Debug.WriteLine("GL: " + Marshal.PtrToStringAnsi(Message, Length));
            GL.Enable(EnableCap.DebugOutput);
            GL.DebugMessageCallback(mProc, IntPtr.Zero);
        }
    }
}
