/*
 * OpenGL services for the 3D views; every call needs a current GL context. StartDiagnostic reads the
 * driver's version and extensions, from which the version, frame buffer object and non-power-of-two
 * texture checks answer. CreateFrameBuffer binds an off-screen frame buffer of the capture size and
 * DeleteFrameBuffer drops it. TakeScreenNew reads the frame just drawn (into that frame buffer, or
 * into the window's back buffer) and saves it as path + filename, a JPEG like the other report images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenTK.Graphics.OpenGL;

namespace Helper
{
    public static class HelperGL
    {
        // The 3D views ask for an OpenGL 3.0 context (CustomGLControl); 3.0 holds frame buffer
        // objects and 2.0 non-power-of-two textures, older drivers may offer them as extensions.
        private static readonly Version minimumVersion = new Version(3, 0);

        private static string version;
        private static string extensions;

        private static int frameBuffer, colorBuffer, depthBuffer;

        //***********************Diagnostics*****************************************
        public static void StartDiagnostic()
        {
            version = GL.GetString(StringName.Version) ?? "";
            extensions = ParseVersion() < minimumVersion ? GL.GetString(StringName.Extensions) ?? "" : "";
        }

        public static string GetGLversion()
        {
            if (version == null) StartDiagnostic();
            return version;
        }

        public static bool isVersionOk()
        {
            return ParseVersion() >= minimumVersion;
        }

        public static bool isFBOsupported()
        {
            return isVersionOk() || extensions.Contains("GL_ARB_framebuffer_object");
        }

        public static bool isNPOTsupported()
        {
            return ParseVersion() >= new Version(2, 0) || extensions.Contains("GL_ARB_texture_non_power_of_two");
        }

        // The version string starts with "major.minor", followed by vendor text ("4.6.0 NVIDIA 537.13").
        private static Version ParseVersion()
        {
            string[] parts = GetGLversion().Split(' ')[0].Split('.');
            int major, minor;
            if (parts.Length < 2 || !int.TryParse(parts[0], out major) || !int.TryParse(parts[1], out minor)) return new Version(0, 0);
            return new Version(major, minor);
        }

        //***********************Frame buffer*****************************************
        public static void CreateFrameBuffer(int width, int height)
        {
            frameBuffer = GL.GenFramebuffer();
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, frameBuffer);

            colorBuffer = GL.GenRenderbuffer();
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, colorBuffer);
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Rgba8, width, height);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, colorBuffer);

            depthBuffer = GL.GenRenderbuffer();
            GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depthBuffer);
            GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.DepthComponent24, width, height);
            GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depthBuffer);
        }

        public static void DeleteFrameBuffer(int width, int height)
        {
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            GL.DeleteRenderbuffer(colorBuffer);
            GL.DeleteRenderbuffer(depthBuffer);
            GL.DeleteFramebuffer(frameBuffer);
        }

        //***********************Screenshots*****************************************
        public static void TakeScreenNew(int width, int height, bool save, string path, string filename)
        {
            GL.Finish();
            using (Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                // Bitmap rows are padded to 4 bytes, GL's default pack alignment; GL reads bottom-up.
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                GL.ReadPixels(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);
                bmp.UnlockBits(data);
                bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);

                // The folder comes with and without a trailing separator.
                if (save) bmp.Save(Path.Combine(path, filename + ".jpg"), ImageFormat.Jpeg);
            }
        }

        // Saves the frame the view shows (it was drawn and swapped at the control's size): without the
        // scene at hand it cannot be drawn again at the frame buffer size.
        public static void TakeScreen(int fboWidth, int fboHeight, int ctrlWidth, int ctrlHeight, bool save, string path, string filename)
        {
            GL.ReadBuffer(ReadBufferMode.Front);
            TakeScreenNew(ctrlWidth, ctrlHeight, save, path, filename);
            GL.ReadBuffer(ReadBufferMode.Back);
        }
    }

    /// <summary>
    /// The same driver checks as HelperGL, kept in fields.
    /// </summary>
    public class GLDiagnostics
    {
        public string Version = "";
        public bool isGLVersionOK;
        public bool isFBOSupported;
        public bool isNPOTSupported;

        public GLDiagnostics()
        {
        }

        public void checkGL()
        {
            HelperGL.StartDiagnostic();
            Version = HelperGL.GetGLversion();
            isGLVersionOK = HelperGL.isVersionOk();
            isFBOSupported = HelperGL.isFBOsupported();
            isNPOTSupported = HelperGL.isNPOTsupported();
        }
    }
}
