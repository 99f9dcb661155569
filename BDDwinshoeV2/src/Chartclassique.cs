/*
 * A Visifire chart whose constructor turns off zooming, scrolling and animation.
 */
using Visifire.Charts;

namespace BDD_winshoeV2
{
  public class Chartclassique : Chart
  {
    public Chartclassique()
    {
      this.ZoomingEnabled = false;
      this.ScrollingEnabled = false;
      this.AnimationEnabled = false;
    }
  }
}
