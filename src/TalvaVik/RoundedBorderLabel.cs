using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TalvaVik
{
    /// <summary>
    /// Label clipped to a shape with individually rounded corners; the corner settings are also
    /// public fields, so changing them bypasses the properties.
    /// </summary>
    public class RoundedBorderLabel : System.Windows.Forms.Label
    {
        public bool topLeftRound = true;       
        public bool topRightRound = true;       
        public bool bottomLeftRound = true;        
        public bool bottomRightRound = true;

        /// <summary>
        /// Each value is the width and height of the corner arc's bounding box, so the visible
        /// radius is half of it.
        /// </summary>
        public short topLeftCircleRadius = 10;
        public short topRightCircleRadius = 10;   
        public short bottomLeftCircleRadius = 10;    
        public short bottomRightCircleRadius = 10;


       
        public RoundedBorderLabel()
        {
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

        /// <summary>
        /// Same outline as RoundedBorderTableLayoutPanel: anticlockwise from the top left, arcs
        /// only at corners flagged to round.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);

            #region Initial Points

            int firstRed_PointX = 0;
            int firstRed_PointY = 0;

            int redLineUp_XBot = 0;
            int redLineUp_YBot = this.Height;


            int ArcBottomLeft_PointX = 0;
            int ArcBottomLeft_PointY = this.Height;

            int secondRed_PointX = this.Width;
            int secondRed_PointY = this.Height;


            int ArcBottomRight_PointX = this.Width;
            int ArcBottomRight_PointY = this.Height;

            int redLineDown_XUp = this.Width;
            int redLineDown_YUp = 0;

            int thirdRed_PointX = this.Width;
            int thirdRed_PointY = 0;

            int fourthRed_PointX = 0;
            int fourthRed_PointY = 0;

            #endregion

            System.Drawing.Drawing2D.GraphicsPath GraphPath = new System.Drawing.Drawing2D.GraphicsPath();

            #region InitialChecks
            if (topLeftRound)
            {


                // Straight edges stop at the radius value from a rounded corner; the path fills
                // the remaining gap to each arc end with straight segments.
                firstRed_PointY = topLeftCircleRadius;
                fourthRed_PointX = topLeftCircleRadius;
            }

            if (bottomLeftRound)
            {
                redLineUp_YBot = this.Height - bottomLeftCircleRadius;
                ArcBottomLeft_PointX = bottomLeftCircleRadius;
            }


            if (bottomRightRound)
            {
                ArcBottomRight_PointX = this.Width - bottomRightCircleRadius;
                secondRed_PointY = this.Height - bottomRightCircleRadius;
            }

            if (topRightRound)
            {
                redLineDown_YUp = topRightCircleRadius;
                thirdRed_PointX = this.Width - topRightCircleRadius;
            }


            #endregion


            #region Conditional Drawing of Point-To-Points Line and Arcs

            if (topLeftRound)
            {

                GraphPath.AddArc(new Rectangle(0, 0, (int)topLeftCircleRadius, (int)topLeftCircleRadius), -90, -90);
            }

            GraphPath.AddLine(new Point(firstRed_PointX, firstRed_PointY), new Point(redLineUp_XBot, redLineUp_YBot));

            if (bottomLeftRound)
            {
                GraphPath.AddArc(
                            new System.Drawing.Rectangle(0,
                                                        this.Height - bottomLeftCircleRadius,
                                                        (int)bottomLeftCircleRadius, (int)bottomLeftCircleRadius),
                            180, -90);
            }

            GraphPath.AddLine(new Point(ArcBottomLeft_PointX, ArcBottomLeft_PointY), new Point(ArcBottomRight_PointX, ArcBottomRight_PointY));


            if (bottomRightRound)
            {
                GraphPath.AddArc(
                            new System.Drawing.Rectangle(this.Width - bottomRightCircleRadius,
                                                        this.Height - bottomRightCircleRadius,
                                                        (int)bottomRightCircleRadius, (int)bottomRightCircleRadius),
                            -270, -90);

            }

            GraphPath.AddLine(new Point(secondRed_PointX, secondRed_PointY), new Point(redLineDown_XUp, redLineDown_YUp));

            if (topRightRound)
            {
                GraphPath.AddArc(
                            this.Width - topRightCircleRadius,
                            0, (int)topRightCircleRadius, (int)topRightCircleRadius, 0, -90);

            }

            GraphPath.AddLine(new Point(thirdRed_PointX, thirdRed_PointY), new Point(fourthRed_PointX, fourthRed_PointY));

            #endregion


            GraphPath.CloseFigure();

            // The label is clipped to the path rebuilt on every paint; a new Region is created
            // each time and the old one is not disposed.
            this.Region = new Region(GraphPath);            
            GraphPath.Dispose();
        }
    }
}
