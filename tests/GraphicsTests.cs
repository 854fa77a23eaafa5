using CommonGraphics;
using OpenTK;
using Screws.Graphics3D;
using Xunit;

namespace Tests
{
    public class GraphicsTests
    {
        // Picking (Scene.clickOnLabel) compares the mouse, Y counted up from the bottom, with the label's
        // corners as Convert puts them on screen: the top-left corner must come out left of and above the
        // bottom-right one, around the point the label stands on.
        [Fact]
        public void LabelCornersProjectAroundItsPointWithYUp()
        {
            Camera camera = new Camera();
            Matrix4 projection = Matrix4.CreatePerspectiveFieldOfView(MathHelper.PiOver4, 800f / 600f, 0.1f, 1024f);
            Label label = new Label(120m, "lblWidth1");
            label.SetLabelParameters(0, 0, 0, 0, camera.GetRadius(), 0, camera.GetTheta(), camera.GetPhi());

            Vector2 topLeft = label.Convert(label.topLeftPoint, camera.cameraMatrix, projection, 800, 600);
            Vector2 btmRight = label.Convert(label.btmRightPoint, camera.cameraMatrix, projection, 800, 600);

            Assert.Equal("120", label.label);
            Assert.InRange(topLeft.X, 300, 399);
            Assert.InRange(btmRight.X, 401, 500);
            Assert.InRange(topLeft.Y, 301, 350);
            Assert.InRange(btmRight.Y, 250, 299);
            Assert.Equal(camera.GetRadius(), label.distFromCamera, 3);
        }
    }
}
