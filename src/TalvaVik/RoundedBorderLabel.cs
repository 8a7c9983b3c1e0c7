/*
 * Clips a Label to an outline in which each of the four corners can be rounded, with its own flag
 * and size. Each paint first draws the label normally and then builds a closed path down the left
 * edge, along the bottom, up the right edge and back along the top. An arc is added at each corner
 * whose flag is set, and the path becomes the control's Region. The public fields and their
 * properties only store values, so a change shows on the next paint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TalvaVik
{
    public class RoundedBorderLabel : System.Windows.Forms.Label
    {
        public bool topLeftRound = true;       
        public bool topRightRound = true;       
        public bool bottomLeftRound = true;        
        public bool bottomRightRound = true;

        /// <summary>
        /// Each value is the side of the square that bounds its corner's arc, so the curve's radius
        /// is half the value, while the straight edges stop the full value short of the corner.
        /// With 10, the top-left arc runs from (5,0) to (0,5) and the left edge starts at (0,10).
        /// </summary>
        public short topLeftCircleRadius = 10;
        public short topRightCircleRadius = 10;   
        public short bottomLeftCircleRadius = 10;    
        public short bottomRightCircleRadius = 10;


       
        public RoundedBorderLabel()
        {
            // Painting goes through an off-screen buffer, which keeps the repaints from
            // flickering.
            this.DoubleBuffered = true;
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

        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);

            #region Initial Points

            // Every edge starts as a line from corner to corner, and the checks below pull an end
            // in by the corner's value wherever that corner is rounded.
            int leftEdgeTopX = 0;
            int leftEdgeTopY = 0;

            int leftEdgeBottomX = 0;
            int leftEdgeBottomY = this.Height;


            int bottomEdgeLeftX = 0;
            int bottomEdgeLeftY = this.Height;

            int rightEdgeBottomX = this.Width;
            int rightEdgeBottomY = this.Height;


            int bottomEdgeRightX = this.Width;
            int bottomEdgeRightY = this.Height;

            int rightEdgeTopX = this.Width;
            int rightEdgeTopY = 0;

            int topEdgeRightX = this.Width;
            int topEdgeRightY = 0;

            int topEdgeLeftX = 0;
            int topEdgeLeftY = 0;

            #endregion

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

                // AddArc measures angles clockwise from the positive x axis with y pointing down.
                // Start -90 is the top of the ellipse, and a -90 sweep ends at its left side. The
                // path links this arc to the next line with a straight segment.
                GraphPath.AddArc(new Rectangle(0, 0, topLeftCircleRadius, topLeftCircleRadius), -90, -90);
            }

            GraphPath.AddLine(new Point(leftEdgeTopX, leftEdgeTopY), new Point(leftEdgeBottomX, leftEdgeBottomY));

            if (bottomLeftRound)
            {
                // Start 180 with sweep -90 runs from the left side to the bottom. With Height 30
                // and a value of 10 the arc goes from (0,25) to (5,30).
                GraphPath.AddArc(
                            new System.Drawing.Rectangle(0,
                                                        this.Height - bottomLeftCircleRadius,
                                                        bottomLeftCircleRadius, bottomLeftCircleRadius),
                            180, -90);
            }

            GraphPath.AddLine(new Point(bottomEdgeLeftX, bottomEdgeLeftY), new Point(bottomEdgeRightX, bottomEdgeRightY));


            if (bottomRightRound)
            {
                // Start -270 is the same angle as 90, the bottom, and the -90 sweep ends at the
                // right side. With 10 it runs from (Width-5, Height) to (Width, Height-5).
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


            // Closing the figure joins the top edge's end back to the start of the path.
            GraphPath.CloseFigure();

            // The Region clips the control to the path, so nothing outside the outline is shown or
            // receives mouse input. A new Region is made on every paint.
            this.Region = new Region(GraphPath);            
            GraphPath.Dispose();
        }
    }
}
