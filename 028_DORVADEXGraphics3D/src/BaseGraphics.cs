/*
 * Holds the scene and the orbiting camera and drives the fixed-function OpenGL pipeline around
 * them. load sets the global GL state once and records what the hardware supports. SetupViewport
 * loads the perspective projection and then the camera matrix into the modelview stack, and paint
 * reloads that camera matrix before drawing. TakeScreen renders one frame from a reset camera,
 * into a framebuffer object when one can be made, captures it, and then restores the user's camera
 * angles and the control-sized viewport. Camera and scene are public fields, so changes callers
 * make to either show in the next paint.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Helper;
using DORVADEX.Project;
using DORVADEX.CalcClasses;

namespace DORVADEX.Graphics3D
{
    public class BaseGraphics
    {
        /// <summary>
        /// Set only by DoDiagnostics; load fills the same capability fields through HelperGL
        /// instead.
        /// </summary>
        Helper.GLDiagnostics detector;

        public Scene scene;
        public int _mouseStartX;
        public int _mouseStartY;
        public bool mouseup;
        /// <summary>
        /// Holds the last projection built by SetupViewport; it is rebuilt on every call.
        /// </summary>
        public Matrix4 projection;
        public Camera camera;

        /// <summary>
        /// Capabilities start out assumed present until load or DoDiagnostics overwrites them with
        /// the detected values.
        /// </summary>
        public string openGLversion = "";
        public bool GLVersionOK = true;
        public bool FBOSupport = true;
        public bool NPOTSupport = true;

        public BaseGraphics()
        {
            camera = new Camera();

            // Repeats the pose the Camera constructor already sets: theta 0.75 rad, phi 0.45 rad,
            // radius 18.
            camera.ResetCamera(0.75, 0.45, 18);

            scene = new Scene();
        }

        /// <summary>
        /// Fills the four capability fields from a GLDiagnostics check; like load it needs a
        /// current GL context.
        /// </summary>
        public void DoDiagnostics()
        {
            detector = new Helper.GLDiagnostics();
            detector.checkGL();

            openGLversion = detector.Version;
            GLVersionOK = detector.isGLVersionOK;
            FBOSupport = detector.isFBOSupported;
            NPOTSupport = detector.isNPOTSupported;
        }

        public void clear()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        /// <summary>
        /// Run once with the GL context current, before the first SetupViewport or paint, because
        /// the enable flags below stay set for every later draw.
        /// </summary>
        public void load()
        {
            Helper.HelperGL.StartDiagnostic();

            this.openGLversion = Helper.HelperGL.GetGLversion();
            this.GLVersionOK = Helper.HelperGL.isVersionOk();
            this.FBOSupport = Helper.HelperGL.isFBOsupported();
            this.NPOTSupport = Helper.HelperGL.isNPOTsupported();

            GL.ClearColor(Color.White);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);
            // SrcAlpha with OneMinusSrcAlpha is standard alpha compositing, so element alpha
            // values below 255 let what is behind show through.
            GL.Enable(EnableCap.Blend);
            // Normalize rescales normals after modelview scaling so lighting does not change with
            // scale.
            GL.Enable(EnableCap.Normalize);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            // ColorMaterial makes the current GL colour act as the material colour, which is how
            // the elements' r, g, b values reach the lit surfaces.
            GL.Enable(EnableCap.ColorMaterial);
            GL.ShadeModel(ShadingModel.Smooth);
        }

        public void SetupViewport(float width, float height)
        {
            // Example: 800 by 600 gives a ratio of 1.333 with a 45 degree vertical field of view,
            // near plane 0.1 and far plane 1024.
            float ratio = width / height;
            GL.Viewport(0, 0, (int)width, (int)height);

            projection = Matrix4.CreatePerspectiveFieldOfView(MathHelper.PiOver4, ratio, 0.1f, 1024f);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);
            // Modelview is left as the current matrix mode, so later drawing is transformed by the
            // camera.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        public void paint()
        {
            // Only reloads the camera matrix; call it after the camera moves so the matrix built
            // by MoveCamera takes effect.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        public void TakeScreen(int FboWidth, int FboHeight, int ctrlWidth, int ctrlHeight, bool save, string path, string filename, BaseDORVADEX projectData, ProductDORVADEX selectedProduct, List<Point> screwCoordinates, List<Point> screwCoordinates2, double installationDistance)
        {
            bool fboSupport = Helper.HelperGL.isFBOsupported();
            // With framebuffer support the image uses the requested capture size, otherwise the
            // control's own size.
            int width = fboSupport ? FboWidth : ctrlWidth;
            int height = fboSupport ? FboHeight : ctrlHeight;

            // The user's orbit is saved so it can be put back after the fixed capture view.
            double theta = camera.GetTheta();
            double phi = camera.GetPhi();
            double rad = camera.GetRadius();

            try
            {
                var errorCheck = GL.GetError();

                if (fboSupport)
                    Helper.HelperGL.CreateFrameBuffer(FboWidth, FboHeight);

                #region Create View            
                // The "RES" view uses theta 0 and phi 0, which puts the eye at (0, 0, 18) on the
                // +Z axis looking at the origin.
                if (projectData.program == "RES")
                    camera.ResetCamera(0, 0, 18);
                else
                    camera.ResetCamera(0.75, 0.45, 18);
                #endregion
    
                // Projection and viewport are rebuilt at capture size so the image has the capture
                // aspect ratio.
                SetupViewport(width, height);

                this.clear();
                // The camera goes by ref, so UpdateScene can change or replace it before paint
                // loads its matrix.
                scene.UpdateScene(projectData, ref camera, selectedProduct, screwCoordinates, screwCoordinates2, installationDistance);
                this.paint();

                errorCheck = GL.GetError();

            #region Saving Image
            // The capture runs after drawing and before the view is restored.
            Helper.HelperGL.TakeScreenNew(width, height, save, path, filename);            
            #endregion

                errorCheck = GL.GetError();
            }
            finally
            {
                // The camera is restored before SetupViewport because SetupViewport loads
                // camera.cameraMatrix; the other order would keep the capture view on screen.
                camera.ResetCamera(theta, phi, rad);
                SetupViewport(ctrlWidth, ctrlHeight);

                // The framebuffer is deleted only when one was created above.
                if (fboSupport)
                    Helper.HelperGL.DeleteFrameBuffer(FboWidth, FboHeight);
            }
        }
    }
}
