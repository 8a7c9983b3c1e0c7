/*
 * Gives a TableLayoutPanel an outline whose corners can each be rounded, plus an optional
 * two-color linear gradient fill. Each paint runs the base painting and rebuilds the outline path
 * the way RoundedBorderLabel does, then clips the control to it through Region. When the gradient
 * is enabled, it then fills the control's full rectangle with a brush that runs from TopColor to
 * BottomColor in GradientMode's direction. The properties only store values and request no
 * repaint, so changes show on the next paint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TalvaVik
{
    class RoundedBorderTableLayoutPanel : TableLayoutPanel
    {
        /// <summary>
        /// Both colors start as the BackColor at construction, so turning the gradient on without
        /// setting them fills with one flat color. A BackColor set later does not change them.
        /// </summary>
        private Color topColor;
        private Color bottomColor ;

        private bool topLeftRound = true;
        private bool topRightRound = true;
        private bool bottomLeftRound = true;
        private bool bottomRightRound = true;

        /// <summary>
        /// Each value is the side of the square that bounds its corner's arc, so the visible curve
        /// has half that radius. The straight edges stop the full value away from the corner.
        /// </summary>
        private short topLeftCircleRadius = 10;
        private short topRightCircleRadius = 10;
        private short bottomLeftCircleRadius = 10;
        private short bottomRightCircleRadius = 10;

        /// <summary>
        /// Off by default. Only when this is true does OnPaint draw the gradient over the base
        /// painting.
        /// </summary>
        private bool gradientModeEnabled = false;
        /// <summary>
        /// With Vertical, TopColor sits at the top and BottomColor at the bottom. With Horizontal,
        /// TopColor sits at the left.
        /// </summary>
        LinearGradientMode gradientMode = LinearGradientMode.Vertical;

        public RoundedBorderTableLayoutPanel()
        {
        
            // UserPaint with AllPaintingInWmPaint puts background and foreground painting into the
            // same paint pass. OptimizedDoubleBuffer draws that pass off-screen first, so the
            // gradient does not flicker over a separately erased background.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            topColor = this.BackColor;
            bottomColor = this.BackColor;
        }


        #region Attributes

        public bool GradientModeEnabled
        {
            get
            {
                return gradientModeEnabled;
            }
            set
            {
                gradientModeEnabled = value;
            }
        }


        public LinearGradientMode GradientMode
        {
            get
            {
                return gradientMode;
            }
            set
            {
                gradientMode = value;
            }
        }

        public Color TopColor
        {
            get
            {
                return topColor;
            }
            set
            {
                topColor = value;
            }
        }

        public Color BottomColor
        {
            get
            {
                return bottomColor;
            }
            set
            {
                bottomColor = value;
            }
        }

        public short TopLeftCircleRadius
        {
            get
            {
                return topLeftCircleRadius;
            }
            set
            {
                topLeftCircleRadius = value;
            }
        }

        public short TopRightCircleRadius
        {
            get
            {
                return topRightCircleRadius;
            }
            set
            {
                topRightCircleRadius = value;
            }
        }

        public short BottomLeftCircleRadius
        {
            get
            {
                return bottomLeftCircleRadius;
            }
            set
            {
                bottomLeftCircleRadius = value;
            }
        }

        public short BottomRightCircleRadius
        {
            get
            {
                return bottomRightCircleRadius;
            }
            set
            {
                bottomRightCircleRadius = value;
            }
        }

        public bool TopLeftRound
        {
            get
            {
                return topLeftRound;
            }
            set
            {
                topLeftRound = value;
            }
        }

        public bool TopRightRound
        {
            get
            {
                return topRightRound;
            }
            set
            {
                topRightRound = value;
            }
        }

        public bool BottomLeftRound
        {
            get
            {
                return bottomLeftRound;
            }
            set
            {
                bottomLeftRound = value;
            }
        }

        public bool BottomRightRound
        {
            get
            {
                return bottomRightRound;
            }
            set
            {
                bottomRightRound = value;
            }
        }


        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
           
            // The base painting comes first, so the gradient below is drawn over it and covers
            // what it drew for the panel itself.
            base.OnPaint(e);

            Graphics g = e.Graphics;

            #region Initial Points

            // Each edge starts as a full line from corner to corner, and the checks below pull an
            // end in wherever a corner is rounded. With a rounded top-left of 10, the left edge
            // starts at (0,10) and the top edge ends at (10,0).
            int leftEdgeTopX = 0;
            int leftEdgeTopY = 0;
           
            int leftEdgeBottomX = 0;
            int leftEdgeBottomY = this.Height;

            
            int bottomEdgeLeftX = 0;
            int bottomEdgeLeftY = this.Height;
            
            int rightEdgeBottomX = this.Width;
            int rightEdgeBottomY = this.Height;

            
            int bottomEdgeRightX = this.Width;
            int bottomEdgeRightY = this.Height ;

            int rightEdgeTopX = this.Width ;
            int rightEdgeTopY = 0;

            int topEdgeRightX = this.Width;
            int topEdgeRightY = 0;

            int topEdgeLeftX = 0;
            int topEdgeLeftY = 0;

            #endregion

            // A new path and Region are built on every paint; the path is disposed once the Region
            // holds it.
            System.Drawing.Drawing2D.GraphicsPath GraphPath = new System.Drawing.Drawing2D.GraphicsPath();

            #region InitialChecks
            if (topLeftRound)
            {
                
               
                leftEdgeTopY = topLeftCircleRadius;
                topEdgeLeftX = topLeftCircleRadius;
            }

            if (bottomLeftRound)
            {
                leftEdgeBottomY = this.Height - bottomLeftCircleRadius;
                bottomEdgeLeftX = bottomLeftCircleRadius;
            }

           
            if (bottomRightRound)
            {
                bottomEdgeRightX = this.Width - bottomRightCircleRadius;
                rightEdgeBottomY = this.Height - bottomRightCircleRadius;
            }

            if (topRightRound)
            {
                rightEdgeTopY = topRightCircleRadius;
                topEdgeRightX = this.Width - topRightCircleRadius;
            }


            #endregion
            

            #region Conditional Drawing of Point-To-Points Line and Arcs

            if (topLeftRound)
            {
               
                // Start -90 is the top of the ellipse, and the -90 sweep ends at its left side.
                // GraphicsPath links this arc to the next line with a straight segment, which
                // fills the gap from (0,5) to (0,10) for a value of 10.
                GraphPath.AddArc(new Rectangle(0, 0, topLeftCircleRadius, topLeftCircleRadius), -90, -90);
            }

            GraphPath.AddLine(new Point(leftEdgeTopX, leftEdgeTopY), new Point(leftEdgeBottomX, leftEdgeBottomY));

            if (bottomLeftRound)
            {
                // Runs from the left side at 180 degrees to the bottom at 90 degrees.
                GraphPath.AddArc(
                            new System.Drawing.Rectangle(0,
                                                        this.Height - bottomLeftCircleRadius,
                                                        bottomLeftCircleRadius, bottomLeftCircleRadius),
                            180, -90);
            }

            GraphPath.AddLine(new Point(bottomEdgeLeftX, bottomEdgeLeftY), new Point(bottomEdgeRightX, bottomEdgeRightY));

            
            if (bottomRightRound)
            {
                // -270 is the same angle as 90, the bottom, and the sweep ends at the right side.
                GraphPath.AddArc(
                            new System.Drawing.Rectangle(this.Width - bottomRightCircleRadius,
                                                        this.Height - bottomRightCircleRadius,
                                                        bottomRightCircleRadius, bottomRightCircleRadius),
                            -270, -90);

            }

            GraphPath.AddLine(new Point(rightEdgeBottomX, rightEdgeBottomY), new Point(rightEdgeTopX, rightEdgeTopY));

            if (topRightRound)
            {
                // Runs from the right side at 0 degrees to the top at -90 degrees.
                GraphPath.AddArc(
                            this.Width - topRightCircleRadius,
                            0, topRightCircleRadius, topRightCircleRadius, 0, -90);

            }

            GraphPath.AddLine(new Point(topEdgeRightX, topEdgeRightY), new Point(topEdgeLeftX, topEdgeLeftY));

            #endregion


            // Joins the top edge's end near the top-left corner back to the first point of the
            // path.
            GraphPath.CloseFigure();

            // The Region limits the control to the outline, so corners outside the path are
            // neither shown nor reached by the mouse.
            this.Region = new Region(GraphPath);
            GraphPath.Dispose();

            if (gradientModeEnabled)
            {
                // The fill rectangle and the brush both span the control's full size from (0,0),
                // so the gradient covers the whole outline and the Region cuts off the corners.
                Rectangle formRect = new Rectangle(0, 0, this.Width, this.Height);

                // A zero width or height makes this constructor throw, so the gradient needs a
                // non-empty control.
                LinearGradientBrush br = new LinearGradientBrush(new Rectangle(0, 0, this.Width, this.Height),
                                                          topColor,
                                                          bottomColor,
                                                          this.gradientMode);
               
                g.FillRectangle(br, formRect);
                // The brush is disposed right after the fill because a new one is built on every
                // paint.
                br.Dispose();
            }
        }

    }
}
