/*
 * Holds the shared OpenGL state of the 3D view: a camera, a scene, the current projection and the
 * capability flags read from the graphics driver. load must run once on a current GL context; it
 * records the driver's capabilities and sets fixed render state. SetupViewport builds the
 * projection whenever the drawing surface is sized. paint reloads the camera's view matrix before
 * each frame, so that camera moves, which only change Camera.cameraMatrix, reach the screen.
 */
using System;

namespace GARVEDOR.Graphics3D
{
    using OpenTK;
    using OpenTK.Graphics;
    using OpenTK.Graphics.OpenGL;
    using System.Drawing;
    using Helper;

    /// <summary>
    /// Base graphic environment.
    /// </summary>
    public class BaseGraphics
    {
        #region Variables

        /// <summary>
        /// Scene to show the 3D model.
        /// </summary>
        public Scene scene;
        /// <summary>
        /// Field that holds mouse X position.
        /// </summary>
        public int _mouseStartX;
        /// <summary>
        /// Field that holds mouse Y position.
        /// </summary>
        public int _mouseStartY;
        /// <summary>
        /// Field that indicates whether mouse clicked.
        /// </summary>
        public bool mouseup;
        /// <summary>
        /// Field that holds OpenTK projection matrix.
        /// </summary>
        public Matrix4 projection;
        /// <summary>
        /// Camera of graphics environment.
        /// </summary>
        public Camera camera;
        /// <summary>
        /// Currently supported openGL version
        /// </summary>
        public String openGLversion = "";
        /// <summary>
        /// Field that holds whether the openGLversion is suitable for software
        /// </summary>
        public bool GLVersionOK = true;
        /// <summary>
        /// Field that holds whether the hardware supports frame buffer objects
        /// </summary>
        public bool FBOSupport = true;
        /// <summary>
        /// Field that holds whether the hardware supports NPOT textures
        /// </summary>
        public bool NPOTSupport = true;
        #endregion

        /// <summary>
        /// Camera's constructor already resets it, so cameraMatrix holds a valid view before
        /// SetupViewport or paint first loads it.
        /// </summary>
        public BaseGraphics()
        {
            camera = new Camera();
            scene = new Scene();
        }

        /// <summary>
        /// Clears the screen.
        /// </summary>
        public void clear()
        {
            // Depth is cleared along with color because load enables depth testing; stale depth
            // values from the previous frame would otherwise hide new geometry.
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        /// <summary>
        /// Loads the GL capabilities and OpenGL properties. 
        /// </summary>
        public void load()
        {
            HelperGL.StartDiagnostic();

            // The version string and the three support flags keep their field defaults until this
            // point, so they are meaningful only after load has run.
            openGLversion = HelperGL.GetGLversion();
            GLVersionOK = HelperGL.isVersionOk();
            FBOSupport = HelperGL.isFBOsupported();
            NPOTSupport = HelperGL.isNPOTsupported();

            GL.ClearColor(Color.White);
			GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);
			GL.Enable(EnableCap.Blend);
            GL.Enable(EnableCap.Normalize);
            // Standard alpha blending: each fragment is mixed with what is already drawn in
            // proportion to its alpha, so partly transparent elements let the ones behind them
            // show.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Enable(EnableCap.Lighting);
            GL.ShadeModel(ShadingModel.Flat);
        }

        /// <summary>
        /// Setup OpenGl viewport.
        /// </summary>
        /// <param name="width">Width in pixels.</param>
        /// <param name="height">Height in pixels.</param>
        public void SetupViewport(float width, float height)
        {
            // An 800 by 600 surface, for example, gives 1.333; a height of zero is not guarded
            // against here.
            float aspect_ratio = width / height;
            GL.Viewport(0, 0, (int) width, (int) height);

            // The vertical field of view is 45 degrees, and geometry nearer than 0.1 or farther
            // than 1024 units from the camera is clipped.
            projection = Matrix4.CreatePerspectiveFieldOfView(
                MathHelper.PiOver4, aspect_ratio, 0.1f, 1024.0f);

            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);

            // Switching back to Modelview makes later matrix calls act on the view rather than on
            // the projection just loaded.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        /// <summary>
        /// Refreshes the paint of the OpenGL environment.
        /// </summary>
        public void paint()
        {
            // Setting the mode first makes the load target the view matrix whichever mode is
            // active, and the load discards any transform left from the previous frame.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }
    }
}
