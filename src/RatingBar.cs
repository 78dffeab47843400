using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DrariRen
{
    /// <summary>
    /// A row of five stars that holds a rating in half-star steps (0 to 5). A click sets the
    /// rating to the half star under the pointer. It places itself at x,y on the owner's panel that
    /// holds its label: FormMain's, or frmSearchResult's for its style (2 filter, 3 record page, 4 review).
    /// </summary>
    public class RatingBar : Control
    {
        private const int MAX_STARS = 5;
        private const int STAR_SIZE = 20;
        private float m_fRateValue = 0f;

        public RatingBar(int nStyle, FormMain fMain, frmSearchResult fSearch, int x, int y)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Size = new Size(STAR_SIZE * MAX_STARS, STAR_SIZE);
            Location = new Point(x, y);
            Cursor = Cursors.Hand;
            Panel parent = (fMain != null) ? fMain.GetRatingBarParent() : fSearch.GetRatingBarParent(nStyle);
            parent.Controls.Add(this);
            BringToFront();
        }

        public void SetRateValue(float fValue)
        {
            m_fRateValue = Math.Max(0f, Math.Min(MAX_STARS, (float)Math.Round(fValue * 2) / 2));
            Invalidate();
        }

        public float GetRateValue()
        {
            return m_fRateValue;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The half star under the pointer becomes the last one lit, e.g. a click on the right
            // half of the second star gives 2.
            SetRateValue((float)Math.Ceiling(e.X * 2f / STAR_SIZE) / 2);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < MAX_STARS; i++)
            {
                PointF[] star = StarPoints(i * STAR_SIZE + STAR_SIZE / 2f, STAR_SIZE / 2f, STAR_SIZE / 2f - 1);
                e.Graphics.FillPolygon(Brushes.LightGray, star);
                float fFill = Math.Max(0f, Math.Min(1f, m_fRateValue - i));
                if (fFill > 0)
                {
                    Region oldClip = e.Graphics.Clip;
                    e.Graphics.SetClip(new RectangleF(i * STAR_SIZE, 0, STAR_SIZE * fFill, STAR_SIZE));
                    e.Graphics.FillPolygon(Brushes.Gold, star);
                    e.Graphics.Clip = oldClip;
                }
                e.Graphics.DrawPolygon(Pens.DarkGoldenrod, star);
            }
        }

        private static PointF[] StarPoints(float cx, float cy, float r)
        {
            PointF[] pts = new PointF[10];
            for (int i = 0; i < 10; i++)
            {
                double a = -Math.PI / 2 + i * Math.PI / 5;
                float rr = (i % 2 == 0) ? r : r * 0.45f;
                pts[i] = new PointF(cx + (float)(rr * Math.Cos(a)), cy + (float)(rr * Math.Sin(a)));
            }
            return pts;
        }
    }
}
