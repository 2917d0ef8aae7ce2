/*
 * Dresses a character in six outfit categories, each a list of pieces, keeps the chosen index of
 * each category in PlayerPrefs, and also handles pinch zoom and drag on the whole character. The
 * piece shown in each category sits at the world origin, and the others are parked off-screen at x
 * = -7 or x = 7. NextItem and PreviousItem step a category's index with wrap-around, save it, and
 * either start a slide coroutine or, for the Mat category, swap the pieces at once. The slide
 * coroutines turn TouchHandle mouse input off until the slide ends. SetInteractAble switches
 * between play mode and watching mode, and init loads the saved indices, parks every piece,
 * centers the chosen ones and starts in watching mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AlmeVik;

/// <summary>
/// Each Transform array must hold at least one element, because the wrap-around and random code
/// index it by Length - 1 and Random.Range(0, Length).
/// </summary>
public class MeoController : AbstractClickableEntity
{
    public Transform[] Ao;
    public Transform[] Quan;
    public Transform[] Mu;
    public Transform[] Giay;
    public Transform[] Tui;
    public Transform[] Mat;

    /// <summary>
    /// Index of the piece now shown in each category, kept in 0..Length-1 by the step and random
    /// methods and saved under the matching "ID_..." PlayerPrefs key.
    /// </summary>
    private int id_Ao;
    private int id_Quan;
    private int id_Mu;
    private int id_Giay;
    private int id_Tui;
    private int id_Mat;

    /// <summary>
    /// Shared loop counter reused by SetInteractAble and init, so those loops must not run
    /// interleaved.
    /// </summary>
    private int counter;
    /// <summary>
    /// Parking spots set in init to x = -7 and x = 7, used as the start and end of every slide.
    /// </summary>
    private Vector3 leftV3;
    private Vector3 rightV3;
    /// <summary>
    /// Values below 3 make the slide coroutines pause the editor and stop without sliding.
    /// </summary>
    public float changeSpeed;//change speed between legacy meos

    /// <summary>
    /// Assigned in init, so it stays null until init has run, and a later init on another instance
    /// replaces it.
    /// </summary>
    public static MeoController instance;
    private float timer;
    /// <summary>
    /// Written only by SetInteractAble, and read by Update to allow pinch zoom.
    /// </summary>
    private bool canInteract; //true = play with meo / false = watching meo
    private bool isHolding;

    public float minZoomFactor;//min value meo can be zoom
    public float maxZoomFactor;//max value meo can be zoom
    public float zoomSpeed;//value zoom for each touch

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Moves one category to its next piece, wrapping from the last back to 0, then saves the new
    /// index. For example, with 4 pieces and id 3, the id becomes 0 and the slide runs from piece 3
    /// to piece 0. An ITEM value without a case only logs.
    /// </summary>
    public void NextItem(ITEM item)
    {
        switch(item)
        {
            case ITEM.AO:
                // The test uses >= rather than ==, so a saved index past the end also wraps to 0,
                // although the slide still starts from the last piece.
                if(id_Ao >= Ao.Length - 1)
                {
                    id_Ao = 0;

                    StartCoroutine(ChangingItemNext(Ao[Ao.Length - 1], Ao[0]));
                }
                else
                {
                    id_Ao += 1;

                    StartCoroutine(ChangingItemNext(Ao[id_Ao - 1], Ao[id_Ao]));
                }
                PlayerPrefs.SetInt("ID_Ao", id_Ao);
            break;

            case ITEM.QUAN:
                if (id_Quan >= Quan.Length - 1)
                {
                    id_Quan = 0;

                    StartCoroutine(ChangingItemNext(Quan[Quan.Length - 1], Quan[0]));
                }
                else
                {
                    id_Quan += 1;

                    StartCoroutine(ChangingItemNext(Quan[id_Quan - 1], Quan[id_Quan]));
                }
                PlayerPrefs.SetInt("ID_Quan", id_Quan);
            break;

            case ITEM.MU:
                if (id_Mu >= Mu.Length - 1)
                {
                    id_Mu = 0;

                    StartCoroutine(ChangingItemNext(Mu[Mu.Length - 1], Mu[0]));
                }
                else
                {
                    id_Mu += 1;
                    
                    StartCoroutine(ChangingItemNext(Mu[id_Mu - 1], Mu[id_Mu]));
                }
                PlayerPrefs.SetInt("ID_Mu", id_Mu);
            break;

            case ITEM.GIAY:
                if (id_Giay >= Giay.Length - 1)
                {
                    id_Giay = 0;

                    StartCoroutine(ChangingItemNext(Giay[Giay.Length - 1], Giay[0]));
                }
                else
                {
                    id_Giay += 1;
                    
                    StartCoroutine(ChangingItemNext(Giay[id_Giay - 1], Giay[id_Giay]));
                }
                PlayerPrefs.SetInt("ID_Giay", id_Giay);
            break;

            case ITEM.TUI:
                if (id_Tui >= Tui.Length - 1)
                {
                    id_Tui = 0;

                    StartCoroutine(ChangingItemNext(Tui[Tui.Length - 1], Tui[0]));
                }
                else
                {
                    id_Tui += 1;
                    
                    StartCoroutine(ChangingItemNext(Tui[id_Tui - 1], Tui[id_Tui]));
                }
                PlayerPrefs.SetInt("ID_Tui", id_Tui);
            break;

            // Mat pieces swap at once instead of sliding, so no coroutine runs and mouse input
            // stays on.
            case ITEM.MAT:
                if (id_Mat >= Mat.Length - 1)
                {
                    id_Mat = 0;

                    ChangingItemMatNext(Mat[Mat.Length - 1], Mat[0]);
                }
                else
                {
                    id_Mat += 1;
                    
                    ChangingItemMatNext(Mat[id_Mat - 1], Mat[id_Mat]);
                }
                PlayerPrefs.SetInt("ID_Mat", id_Mat);
            break;

            default:
                Debug.Log("Request failed");
            break;
        }
    }
    
    /// <summary>
    /// Slides the new piece in from the right to the center while the old one slides left, both at
    /// changeSpeed units per second. With changeSpeed 10 and a 0.02 s frame, each step is 0.2
    /// units, so covering 7 units takes 35 frames.
    /// </summary>
    IEnumerator ChangingItemNext(Transform previous, Transform next)
    {
		// Mouse input is off until the slide ends. The re-enable below runs after both loop exits,
		// including the low-speed exit.
		TouchHandle.instance.activeMouse(false);
		// The incoming piece always starts from the right parking spot, wherever it was parked
		// before.
		next.position = rightV3;
        while (true)
        {
            if(changeSpeed < 3)
            {
                Debug.Log("Change speed too low, please change value at MeoController Script");

                Debug.Break();

                break;
            }

            // MoveTowards stops exactly at 0, so this check is reached on the frame after the
            // piece arrives. Both pieces are then snapped to their end points, in case the old
            // piece lagged behind.
            if (next.position.x <= 0)
            {
                next.position = Vector3.zero;
                previous.position = leftV3;

                break;
            }

            next.position = Vector3.MoveTowards(next.position, Vector3.zero, changeSpeed * Time.deltaTime);
            previous.position = Vector3.MoveTowards(previous.position, leftV3, changeSpeed * Time.deltaTime);

            // Each step waits for the end of the frame, so the distance moved per step comes from
            // the frame's deltaTime.
            yield return new WaitForEndOfFrame();
        }
		TouchHandle.instance.activeMouse(true);
    }

    /// <summary>
    /// Moves the old Mat piece to the right spot, unlike the slides in NextItem, which park the old
    /// piece on the left, and shows the new one at the center.
    /// </summary>
    void ChangingItemMatNext(Transform previous, Transform next)
    {
        previous.position = rightV3;
        next.position = Vector3.zero;
    }

    /// <summary>
    /// Mirror of NextItem: it steps down with wrap-around, so index 0 goes to Length - 1, and the
    /// slide runs from piece 0 to the last piece.
    /// </summary>
    public void PreviousItem(ITEM item)
    {
        switch (item)
        {
            case ITEM.AO:
                if (id_Ao <= 0)
                {
                    id_Ao = Ao.Length - 1;

                    StartCoroutine(ChangingItemPrevious(Ao[0], Ao[Ao.Length - 1]));
                }
                else
                {
                    id_Ao -= 1;

                    StartCoroutine(ChangingItemPrevious(Ao[id_Ao + 1], Ao[id_Ao]));
                }
                PlayerPrefs.SetInt("ID_Ao", id_Ao);
            break;

            case ITEM.QUAN:
                if (id_Quan <= 0)
                {
                    id_Quan = Quan.Length - 1;

                    StartCoroutine(ChangingItemPrevious(Quan[0], Quan[Quan.Length - 1]));
                }
                else
                {
                    id_Quan -= 1;

                    StartCoroutine(ChangingItemPrevious(Quan[id_Quan + 1], Quan[id_Quan]));
                }
                PlayerPrefs.SetInt("ID_Quan", id_Quan);
            break;

            case ITEM.MU:
                if (id_Mu <= 0)
                {
                    id_Mu = Mu.Length - 1;

                    StartCoroutine(ChangingItemPrevious(Mu[0], Mu[Mu.Length - 1]));
                }
                else
                {
                    id_Mu -= 1;
                    
                    StartCoroutine(ChangingItemPrevious(Mu[id_Mu + 1], Mu[id_Mu]));
                }
                PlayerPrefs.SetInt("ID_Mu", id_Mu);
            break;

            case ITEM.GIAY:
                if (id_Giay <= 0)
                {
                    id_Giay = Giay.Length - 1;

                    StartCoroutine(ChangingItemPrevious(Giay[0], Giay[Giay.Length - 1]));
                }
                else
                {
                    id_Giay -= 1;
                    
                    StartCoroutine(ChangingItemPrevious(Giay[id_Giay + 1], Giay[id_Giay]));
                }
                PlayerPrefs.SetInt("ID_Giay", id_Giay);
            break;

            case ITEM.TUI:
                if (id_Tui <= 0)
                {
                    id_Tui = Tui.Length - 1;

                    StartCoroutine(ChangingItemPrevious(Tui[0], Tui[Tui.Length - 1]));
                }
                else
                {
                    id_Tui -= 1;
                    
                    StartCoroutine(ChangingItemPrevious(Tui[id_Tui + 1], Tui[id_Tui]));
                }
                PlayerPrefs.SetInt("ID_Tui", id_Tui);
            break;

            // As in NextItem, Mat swaps at once without the coroutine.
            case ITEM.MAT:
                if (id_Mat <= 0)
                {
                    id_Mat = Mat.Length - 1;

                    ChangingItemMatPrevious(Mat[0], Mat[Mat.Length - 1]);
                }
                else
                {
                    id_Mat -= 1;

                    ChangingItemMatPrevious(Mat[id_Mat + 1], Mat[id_Mat]);
                }
                PlayerPrefs.SetInt("ID_Mat", id_Mat);
            break;

            default:
                Debug.Log("Request failed");
            break;
        }
    }

    /// <summary>
    /// Mirror of ChangingItemNext: the new piece enters from the left, and the old one leaves to
    /// the right.
    /// </summary>
    IEnumerator ChangingItemPrevious(Transform previous, Transform next)
    {
		TouchHandle.instance.activeMouse(false);
        next.position = leftV3;
        while (true)
        {
            if (changeSpeed < 3)
            {
                Debug.Log("Change speed too low, please change value at MeoController Script");

                Debug.Break();

                break;
            }

            // The new piece moves up from -7, so the end test is x >= 0. MoveTowards lands on 0
            // exactly, and this snap runs on the following frame.
            if (next.position.x >= 0)
            {
                next.position = Vector3.zero;
                previous.position = rightV3;

                break;
            }

            next.position = Vector3.MoveTowards(next.position, Vector3.zero, changeSpeed * Time.deltaTime);
            previous.position = Vector3.MoveTowards(previous.position, rightV3, changeSpeed * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }
		TouchHandle.instance.activeMouse(true);
    }

    /// <summary>
    /// Moves the old Mat piece to the left spot and shows the new one at the center, the mirror of
    /// ChangingItemMatNext.
    /// </summary>
    void ChangingItemMatPrevious(Transform previous, Transform next)
    {
        previous.position = leftV3;
        next.position = Vector3.zero;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so each roll falls in 0..Length-1.
    /// Each old piece is parked first, so a roll that repeats the same index just moves that piece
    /// back to the center in SetPosition.
    /// </summary>
    public void RandomItem()
    {
        Ao[id_Ao].position = leftV3;
        id_Ao = Random.Range(0, Ao.Length);
        Quan[id_Quan].position = leftV3;
        id_Quan = Random.Range(0, Quan.Length);
        Mu[id_Mu].position = leftV3;
        id_Mu = Random.Range(0, Mu.Length);
        Giay[id_Giay].position = leftV3;
        id_Giay = Random.Range(0, Giay.Length);
        Tui[id_Tui].position = leftV3;
        id_Tui = Random.Range(0, Tui.Length);
        Mat[id_Mat].position = leftV3;
        id_Mat = Random.Range(0, Mat.Length);

        // Saved as in NextItem, so that init restores the rolled outfit in the next session.
        PlayerPrefs.SetInt("ID_Ao", id_Ao);
        PlayerPrefs.SetInt("ID_Quan", id_Quan);
        PlayerPrefs.SetInt("ID_Mu", id_Mu);
        PlayerPrefs.SetInt("ID_Giay", id_Giay);
        PlayerPrefs.SetInt("ID_Tui", id_Tui);
        PlayerPrefs.SetInt("ID_Mat", id_Mat);

        SetPosition();
    }

    /// <summary>
    /// Only puts the current pieces at the origin. It leaves the others where they are, so callers
    /// park them first, as init and RandomItem do.
    /// </summary>
    void SetPosition()
    {
        Ao[id_Ao].position = Vector3.zero;
        Quan[id_Quan].position = Vector3.zero;
        Mu[id_Mu].position = Vector3.zero;
        Giay[id_Giay].position = Vector3.zero;
        Tui[id_Tui].position = Vector3.zero;
        Mat[id_Mat].position = Vector3.zero;
    }

    //this function to set interactive be allow
    //true is allow play with meo, false is not
    public void SetInteractAble(bool interact)
    {
        // MatController.canAnim is the reverse of this flag, so it is true only in watching mode.
        canInteract = interact;

        MatController.canAnim = !canInteract;
        
        // The collider is enabled only in play mode.
        GetComponent<Collider2D>().enabled = canInteract;
        
        // Play mode: all pieces are deactivated first, then only the six chosen pieces are
        // activated again, so parked pieces are hidden.
        if(canInteract)
        {
            counter = 0;
            while (counter < Ao.Length)
            {
                Ao[counter].gameObject.SetActive(false);

                counter++;
            }

            counter = 0;
            while (counter < Quan.Length)
            {
                Quan[counter].gameObject.SetActive(false);

                counter++;
            }

            counter = 0;
            while (counter < Mu.Length)
            {
                Mu[counter].gameObject.SetActive(false);

                counter++;
            }

            counter = 0;
            while (counter < Giay.Length)
            {
                Giay[counter].gameObject.SetActive(false);

                counter++;
            }

            counter = 0;
            while (counter < Tui.Length)
            {
                Tui[counter].gameObject.SetActive(false);

                counter++;
            }

            counter = 0;
            while (counter < Mat.Length)
            {
                Mat[counter].gameObject.SetActive(false);

                counter++;
            }

            Ao[id_Ao].gameObject.SetActive(true);
            Quan[id_Quan].gameObject.SetActive(true);
            Mu[id_Mu].gameObject.SetActive(true);
            Giay[id_Giay].gameObject.SetActive(true);
            Tui[id_Tui].gameObject.SetActive(true);
            Mat[id_Mat].gameObject.SetActive(true);
        }
        else
        {
            // Watching mode activates every piece again, including the parked ones at x = ±7,
            // which stay in their off-center spots.
            counter = 0;
            while (counter < Ao.Length)
            {
                Ao[counter].gameObject.SetActive(true);

                counter++;
            }

            counter = 0;
            while (counter < Quan.Length)
            {
                Quan[counter].gameObject.SetActive(true);

                counter++;
            }

            counter = 0;
            while (counter < Mu.Length)
            {
                Mu[counter].gameObject.SetActive(true);

                counter++;
            }

            counter = 0;
            while (counter < Giay.Length)
            {
                Giay[counter].gameObject.SetActive(true);

                counter++;
            }

            counter = 0;
            while (counter < Tui.Length)
            {
                Tui[counter].gameObject.SetActive(true);

                counter++;
            }

            counter = 0;
            while (counter < Mat.Length)
            {
                Mat[counter].gameObject.SetActive(true);

                counter++;
            }

            // 1.25 is also the scale set on startup, because init ends with
            // SetInteractAble(false).
            transform.localScale = Vector3.one * 1.25f;//when done playing, reset zom value back to default
            transform.position = Vector3.zero;//when done playing, reset drag position back to default
        }
    }

    /// <summary>
    /// Pinch zoom runs only in play mode, only while TouchHandle is active, and only with exactly
    /// two touches.
    /// </summary>
    void Update()
    {
        if(canInteract && TouchHandle.instance.isActive)
        {
            if (Input.touchCount == 2)
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector3 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector3 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchOnePrevPos - touchZeroPrevPos).magnitude;
                float touchDeltaMag = (touchOne.position - touchZero.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

                // The scale changes by the frame's change in finger distance. For example, a gap
                // growing from 100 to 120 px with zoomSpeed 0.5 and a 0.02 s frame adds 20 * 0.5 *
                // 0.02 = 0.2.
                this.transform.localScale += Vector3.one * deltaMagnitudeDiff * zoomSpeed * Time.deltaTime;
                // Only the x component is clamped, and the result is applied to all three axes,
                // which keeps the scale uniform.
                this.transform.localScale = Vector3.one * Mathf.Clamp(this.transform.localScale.x, minZoomFactor, maxZoomFactor);
            }
        }
    }

    /// <summary>
    /// Sets the shared instance, loads the saved indices (0 when a key is missing), parks every
    /// piece on the left, centers the chosen ones and starts in watching mode. The parking steps
    /// must come before SetPosition, which moves only the chosen pieces.
    /// </summary>
    protected override void init()
    {
        instance = this;

        id_Ao = PlayerPrefs.GetInt("ID_Ao", 0);
        id_Quan = PlayerPrefs.GetInt("ID_Quan", 0);
        id_Mu = PlayerPrefs.GetInt("ID_Mu", 0);
        id_Giay = PlayerPrefs.GetInt("ID_Giay", 0);
        id_Tui = PlayerPrefs.GetInt("ID_Tui", 0);
        id_Mat = PlayerPrefs.GetInt("ID_Mat", 0);

        // The slide coroutines use these spots, so they need init to have run before any NextItem
        // or PreviousItem call.
        leftV3 = new Vector3(-7f, 0, 0);
        rightV3 = new Vector3(7f, 0, 0);
        counter = 0;
        while (counter < Ao.Length)
        {
            Ao[counter].position = leftV3;

            counter++;
        }

        counter = 0;
        while (counter < Quan.Length)
        {
            Quan[counter].position = leftV3;

            counter++;
        }

        counter = 0;
        while (counter < Mu.Length)
        {
            Mu[counter].position = leftV3;

            counter++;
        }

        counter = 0;
        while (counter < Giay.Length)
        {
            Giay[counter].position = leftV3;

            counter++;
        }

        counter = 0;
        while (counter < Tui.Length)
        {
            Tui[counter].position = leftV3;

            counter++;
        }

        counter = 0;
        while (counter < Mat.Length)
        {
            Mat[counter].position = leftV3;

            counter++;
        }

        SetPosition();

        // Starting in watching mode also sets the startup scale of 1.25 and resets the position.
        SetInteractAble(false);
    }

    /// <summary>
    /// Sets isHolding for as long as the press lasts, and onRelease clears it.
    /// </summary>
    public override void onPress()
    {
        isHolding = true;
    }

    /// <summary>
    /// Drags the whole character so that it follows the pointer, with z forced to 0.
    /// </summary>
    public override void onHold(Vector3 where)
    {
        transform.position = new Vector3(where.x, where.y, 0);
    }

    public override void onRelease()
    {
        isHolding = false;
    }

    public override void onExecute()
    {
    }
}
