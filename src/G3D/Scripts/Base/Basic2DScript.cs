using System.Drawing;

namespace G3D.Scripts.Base
{
    /// <summary>
    /// Base of a 2D drawing script. Init and Paint run on the thread that owns the GL context;
    /// InitViewPort sets the pixel area that Paint maps its projection to.
    /// </summary>
    public class Basic2DScript
    {
        protected int fWidth = 0;
        protected int fHeight = 0;
        protected Rectangle IntRect = Rectangle.Empty;
        /// <summary>
        /// Half the depth range of the projection: room for a million shapes at 0.001 apiece.
        /// </summary>
        protected float fDepth = 1000f;

        public virtual void Init()
        {
        }

        public virtual void Paint()
        {
        }

        public void InitViewPort(int W, int H)
        {
            fWidth = W;
            fHeight = H;
            IntRect = new Rectangle(0, 0, W, H);
        }

        public virtual void Release()
        {
        }
    }
}
