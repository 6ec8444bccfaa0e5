/*
 * Contract for two-axis path motion. SetAxis pairs two IAxis objects as X and Y, SetMotion2DParams
 * sets the path speeds and ramp times, and the draw methods add arcs, lines or polylines.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoFen.Motion.Intf
{
    public interface IMotion2D
    {
        void  SetAxis(IAxis xAxis,IAxis yAxis);

        void SetMotion2DParams(double startVelocity, double velocity,double accTime,double decTime);

        void DrawCircle(PointF middle, float radius, float startAngle, float endAngle);

        void DrawLine(PointF start,PointF end);

        void DrawPolyn(List<PointF> points);
           

    }
}
