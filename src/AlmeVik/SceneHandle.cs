/*
 * Coordinates scenes. Awake publishes the component as instance and sets camera aspect and screen
 * orientation from screenMode, Start shows startscene one frame later, and Update forwards the
 * Escape key to the current scene. Animating activates the incoming scene, makes it current, and
 * raises requestAnimatedIn and then requestAnimatedOut. Scene instances pick their own requests
 * out of these broadcasts.
 */
using UnityEngine;
using System.Collections;

namespace AlmeVik
{
    public sealed class SceneHandle : MonoBehaviour
    {
        public static SceneHandle instance;

        public ScreenMode screenMode;

        Scene current;
        public Scene startscene;

        public delegate void AnimatedIn(Scene request);
        public event AnimatedIn requestAnimatedIn;

        public delegate void AnimatedOut(Scene request);
        public event AnimatedOut requestAnimatedOut;

        public delegate void BackButton(Scene request);
        public event BackButton requestBackButton;

        void Awake()
        {
            instance = this;

            // Aspect is width over height: for example, 16:9 landscape gives about 1.78 and
            // portrait gives 0.5625. Any other screenMode value leaves the camera and orientation
            // unchanged.
            switch (screenMode)
            {
                case ScreenMode.HORIZONTAL_16_10:
                    Camera.main.aspect = 16f / 10f;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case ScreenMode.VERTICAL_16_10:
                    Camera.main.aspect = 10f / 16f;
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
                case ScreenMode.HORIZONTAL_16_9:
                    Camera.main.aspect = 16f / 9f;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case ScreenMode.VERTICAL_16_9:
                    Camera.main.aspect = 9f / 16f;
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
                case ScreenMode.HORIZONTAL_4_3:
                    Camera.main.aspect = 4f / 3f;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case ScreenMode.VERTICAL_4_3:
                    Camera.main.aspect = 3f / 4f;
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
                case ScreenMode.HORIZONTAL_800_480:
                    Camera.main.aspect = 800f / 480f;
                    Screen.orientation = ScreenOrientation.LandscapeLeft;
                    break;
                case ScreenMode.VERTICAL_800_480:
                    Camera.main.aspect = 480f / 800f;
                    Screen.orientation = ScreenOrientation.Portrait;
                    break;
            }
        }

        IEnumerator Start()
        {
            // No outgoing scene on first show; waits one frame, so every Scene's Start has
            // subscribed, whatever order Unity runs the Starts in.
            yield return null;
            Animating(startscene, null);
        }

        void Update()
        {
            // Điều khiển khi nhấn nút BackButton
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Passes the scene made current by the latest Animating call, so only that scene's
                // BackButton runs.
                requestBackButton(current);
            }
        }

        public void Animating(Scene _in, Scene _out)
        {
            // Activation comes first because initDone deactivated the scene, and an inactive
            // object does not run its Animator.
            _in.gameObject.SetActive(true);

            current = _in;

            // Both requests are raised in this one call, so the incoming and outgoing scenes start
            // their transitions together.
            requestAnimatedIn(_in);

            // _out is null when Start shows the first scene, so no out request is raised then.
            if (_out != null)
                requestAnimatedOut(_out);
        }
    }
}
