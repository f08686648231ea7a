/*
 * Produces a swinging offset: angle advances by 180 * speed degrees per time unit and is wrapped,
 * and offset is sin(angle) * width with the top capped at half the width.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
  public class Slide
  {
    #region Variables

    private float speed = 1.0f;
    private float width = 10.0f;        // Units
    private float angle;
    private float offset;
    
    #endregion
    #region Properties

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public float Width
    {
        get { return width; }
        set { width = value; }
    }

    public float Offset
    {
        get { return offset; }
    }

    #endregion

    #region Public Methods

    public Slide(float width)
    {
        this.width = width;
    }

    public Slide(float width, float speed)
    {
        this.width = width;
        this.speed = speed;
    }

    /// <summary>
    /// Only the angle is cleared; Offset keeps its last value until the next Update.
    /// </summary>
    public void Reset()
    {
        angle = 0.0f;
    }

    public void Update()
    {
        angle += 180.0f * speed * Helper.ToRadians * Game.updateTimeScale;        // 180 = Full left and right (Doubled ie 360)

        angle = Helper.ModPI(angle);

        offset = (float)Math.Sin(angle) * width;

        // Only the upper side is capped: with width 10, the offset runs from -10 up to 5.
        if (offset > width * 0.5f)
        {
            offset = width * 0.5f;
        }
    }

    #endregion
  }
}
