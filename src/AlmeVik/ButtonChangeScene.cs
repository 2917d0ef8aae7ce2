/*
 * Button that, when pressed, asks SceneHandle to bring in the next scene and send out the current
 * one.
 */
using UnityEngine;

namespace AlmeVik
{
    public class ButtonChangeScene : ButtonOneClick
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
