/*
 * Same scene switch as ButtonChangeScene, but it fires on execute, after the hold sprite has been
 * shown during the press.
 */
using UnityEngine;

namespace AlmeVik
{
    public class ButtonChangeSceneChangeSprite : ButtonOneClickChangeSprite
    {
        public Scene current;
        public Scene next;

        public override void prepare()
        {
        }

        public override void run()
        {
            SceneHandle.instance.Animating(next, current);
        }
    }
}
