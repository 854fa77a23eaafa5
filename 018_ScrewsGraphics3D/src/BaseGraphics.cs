/*
 * Owns the camera and scene for the 3D view and sets the fixed-function OpenGL state around them.
 * After the GL context exists, load or DoDiagnostics records the driver version and support for
 * frame buffers and non-power-of-two textures in public flags. load also enables 2D texturing and
 * sets a white clear colour. SetupViewport sets the viewport and projection on each resize, and
 * paint reloads the camera matrix before drawing. TakeScreen moves the camera to its default pose,
 * renders the scene once at capture size, saves the image, then restores the camera and viewport.
 */
using System;
using SCREWS.Project;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;

namespace Screws.Graphics3D
{
    public class BaseGraphics
    {
        /// <summary>
        /// Kept so DoDiagnostics can read the results after checkGL has run.
        /// </summary>
        Helper.GLDiagnostics detector;

        public Scene scene;

        public int _mouseStartX;
        public int _mouseStartY;

        public bool mouseup;  // si true el moustart es valido

        /// <summary>
        /// Rebuilt by each SetupViewport call.
        /// </summary>
        public Matrix4 projection;

        public Camera camera;

        /// <summary>
        /// Whichever of DoDiagnostics or load runs last overwrites these four fields; the true
        /// defaults stand until then.
        /// </summary>
        public string openGLversion = "";
        public bool GLVersionOK = true;
        public bool FBOSupport = true;
        public bool NPOTSupport = true;

        public BaseGraphics()
        {
            camera = new Camera();
            scene = new Scene();
        }

        public void DoDiagnostics()
        {
            detector = new Helper.GLDiagnostics();
            detector.checkGL();
            openGLversion = detector.Version;
            GLVersionOK = detector.isGLVersionOK;
            FBOSupport = detector.isFBOSupported;
            NPOTSupport = detector.isNPOTSupported;
        }

        //---------------------------------------------------------------------
        // Clear the screen
        //---------------------------------------------------------------------
        public void clear()
        {
            // Limpiar la pantalla
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        //---------------------------------------------------------------------
        // Load OpenGL Diagnostics Debug Information
        //---------------------------------------------------------------------
        public void load()
        {

            // Fills the same four fields as DoDiagnostics, through the static HelperGL checks
            // instead of a GLDiagnostics instance.
            Helper.HelperGL.StartDiagnostic();
            openGLversion = Helper.HelperGL.GetGLversion();
            GLVersionOK = Helper.HelperGL.isVersionOk();
            FBOSupport = Helper.HelperGL.isFBOsupported();
            NPOTSupport = Helper.HelperGL.isNPOTsupported();

            GL.Enable(EnableCap.Texture2D);  // Necessary for OpenTK 1.                              
            GL.ClearColor(Color.White);
        }     

        //--------------------------------------------------------
        // Setup the Viewport and the perspective projection
        //--------------------------------------------------------
        public void SetupViewport(float width, float height)
        {
            float aspectRatio = width / height;

            GL.Viewport(0, 0, (int)width, (int)height);

            // The field of view is 45 degrees converted to radians, about 0.785; anything nearer
            // than 0.1 or farther than 1024 units is clipped.
            projection = Matrix4.CreatePerspectiveFieldOfView((float)(45.0 / 180.0) * (float)Math.PI, aspectRatio, 0.1f, 1024);

            GL.MatrixMode(MatrixMode.Projection);              // Set Matrix flag to Projection  

            // The projection must be loaded while the mode is Projection; the mode then goes back
            // to Modelview so later transforms apply to the scene.
            GL.LoadMatrix(ref projection);

            // Select the ModelView Matrix
            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            // Drawing after a resize starts from the current camera pose rather than from an
            // identity matrix.
            GL.LoadMatrix(ref camera.cameraMatrix);  // Reset transformations
        }

        /// <summary>
        /// Metodo auxiliar para volver a poner la camara en la posición inicial
        /// cada vez que un nuevo cálculo es realizado
        /// </summary>
        public void paint()
        {
            // Select the ModelView Matrix
            GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            // LoadMatrix replaces the model-view matrix instead of multiplying it, so transforms
            // left over from the last frame are discarded.
            GL.LoadMatrix(ref camera.cameraMatrix);  // Reset transformations
        }

       
        /// <summary>
        /// Capturar la imagen de pantalla. Debido a que el driver ejecuta antialiasing
        /// y no me permite hacer un snapshot, tengo que hacer un snapshot normal
        /// y luego utilizando FrameBuffer Object renderizar la imagen en tamaño grande.
        /// 
        /// Se añade soporte a tarjetas de vídeo que no soportan FBO, haciendo que el rednderizado se
        /// realice sobre el componente window, sea la capacidad de vídeo que sea.
        /// 
        /// En este caso hay que volver a calcular las dimensiones del modelo y realizar los cálculos
        /// de nuevo.
        /// </summary>
        public void TakeScreen(int FboWidth, int FboHeight, int ctrlWidth, int ctrlHeight,bool save, string path, string filename, SCREWS.Project.Base projectData)
        {
            // Comprobamos si puede renderizar en un FrameBuffer o no.
            bool isFBOsupported = Helper.HelperGL.isFBOsupported();

            // Ajustamos el tamaño del screenshot:
            // Si puede ejecutar OpenGL entonces la imagen se toma a una resolución muy superior a la actual.
            // La que está seteada en las variables FboWidth y FBOHeight.
            // En caso contrario, se usa el tamaño del control, puesto que no tenemos el FBO el screenshot
            // es un pantallazo sobre el modelo.
            int theWidth = (isFBOsupported) ? FboWidth : ctrlWidth;
            // Without a frame buffer the image comes from the window itself, so it cannot be
            // larger than the control.
            int theHeight = (isFBOsupported) ? FboHeight : ctrlHeight;

            // Guardamos los valores de la cámara actual
            double savedTheta = camera.GetTheta();
            // The pose is read before anything changes so it can be restored after the capture.
            double savedPhi = camera.GetPhi();
            double savedRadius = camera.GetRadius();

            // All capture steps share one try; the camera, viewport and frame buffer are restored
            // in finally, and a failure is passed on to the caller.
            bool fboCreated = false;
            try
            {
                // GL.GetError returns and clears a pending error flag, so errors left by earlier
                // frames are not picked up during this capture.
                GL.GetError();

                //---------------------------------------
                // Si tiene FBO. Creo un frame baffer
                //---------------------------------------
                if (isFBOsupported)
                {
                    // Created before SetupViewport and the draw calls that follow, which all use
                    // the capture size.
                    Helper.HelperGL.CreateFrameBuffer(FboWidth, FboHeight);
                    fboCreated = true;
                }

                // Every capture uses the same default pose, so screenshots are framed alike
                // whatever the user's current view.
                camera.ResetCamera(-1.5, 0.1f, 17f);
                SetupViewport((float)theWidth, (float)theHeight);
                clear();
                // The camera is passed by reference, so Updatescene may change it; paint then
                // loads whatever matrix results.
                scene.Updatescene(projectData, ref camera);
                paint();

                GL.GetError();

                //---------------------------------------
                // Método para obtener la imagen final
                //---------------------------------------
                Helper.HelperGL.TakeScreenNew(theWidth, theHeight, save, path, filename);
            }
            finally
            {
                // Dejamos la cámara en su valor anterior
                camera.ResetCamera(savedTheta, savedPhi, savedRadius);
                // Going back to the control size reloads both the projection and the restored
                // camera matrix for normal on-screen drawing.
                SetupViewport((float)ctrlWidth, (float)ctrlHeight);

                GL.GetError();

                //---------------------------------------
                // Si tiene FBO.  Borro el frame buffer
                //---------------------------------------
                if (fboCreated)
                {
                    // Deleted only after TakeScreenNew has read the pixels or a step has failed.
                    Helper.HelperGL.DeleteFrameBuffer(FboWidth, FboHeight);
                }
            }

        }
    }
}
