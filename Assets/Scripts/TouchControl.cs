/*
 * Turns one- and two-finger swipes into GirarCombo messages broadcast to ControladorCombos and its
 * children, and runs a countdown shown in two text fields. Update sums each finger's movement, and
 * when that finger lifts after more than 3 units of travel, CalcularDir1 or CalcularDir2 sorts the
 * swipe into a direction, stores it in Finger1 or Finger2 and clears the sums. The countdown
 * chains Contar and EmpezarConteo through the contando flag until tiempo reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class TouchControl : MonoBehaviour
{
    public Vector2 PosIniTouch;
    public Vector2 PosFinTouch;
    public Vector2 PosIniTouch1;
    public Vector2 PosFinTouch1;
    public float X2;
    public float X1;
    public float Y1;
    public float Y2;
    /// <summary>
    /// Last swipe direction of the first touch: 1 up, 2 down, 3 right, 4 left; Finger2 uses the
    /// same codes for the second touch.
    /// </summary>
    public int Finger1;
    public int Finger2;
    public float ValorC;
    public float ValorD;
    public GameObject ControladorCombos;
    /// <summary>
    /// False means a countdown tick should start; Contar sets it back to true before its first
    /// wait.
    /// </summary>
    public bool contando = true;
    public int tiempo;
    public UnityEngine.UI.Text texto1;
    public UnityEngine.UI.Text texto2;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // deltaPosition is one frame's movement, so PosFinTouch adds up every move from
                // here. The Ended check and the direction are both computed from the whole swipe.
                PosIniTouch = PosFinTouch = Input.GetTouch(0).deltaPosition;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                PosFinTouch += Input.GetTouch(0).deltaPosition;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended && Vector3.Distance(PosIniTouch, PosFinTouch) > 3)
            {
                // Ended is acted on only past the 3-unit threshold, so taps and tiny drags are
                // ignored and their sums are overwritten at the next Began.
                CalcularDir1(PosFinTouch - PosIniTouch);
            }
        }

        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                PosIniTouch1 = PosFinTouch1 = Input.GetTouch(1).deltaPosition;
            }
            else if (Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                PosFinTouch1 += Input.GetTouch(1).deltaPosition;
            }
            else if (Input.GetTouch(1).phase == TouchPhase.Ended && Vector3.Distance(PosIniTouch1, PosFinTouch1) > 3)
            {
                CalcularDir2(PosFinTouch1 - PosIniTouch1);
            }
        }

        // Both fingers last swiped up; neither value is cleared in this class, so the message is
        // sent again on every frame from then on.
        if (Finger1 == 1 && Finger2 == 1)
        {
            ControladorCombos.BroadcastMessage("GirarCombo", 4);
        }

        if (!contando)
        {
            StartCoroutine(Contar());
            contando = true;
        }
    }

    public virtual void CalcularDir1(Vector2 Dir1)
    {
        // X and Y stay false when an axis did not change, so no change on an axis counts as left
        // or down.
        bool X = false;
        bool Y = false;
        if (PosFinTouch.x < PosIniTouch.x)
            X = false;
        else if (PosFinTouch.x > PosIniTouch.x)
            X = true;

        if (PosFinTouch.y < PosIniTouch.y)
            Y = false;
        else if (PosFinTouch.y > PosIniTouch.y)
            Y = true;

        Dir1.y = Mathf.Abs(Dir1.y);
        Dir1.x = Mathf.Abs(Dir1.x);
        // An axis wins only if it is more than three times the other: (2, 9) is vertical because 2
        // < 3, while (4, 9) passes neither test and sends nothing.
        if (Dir1.x < Dir1.y / 3)
        {
            if (Y)
            {
                Finger1 = 1;
                ControladorCombos.BroadcastMessage("GirarCombo", 1);
            }
            else if (!Y)
            {
                Finger1 = 2;
                ControladorCombos.BroadcastMessage("GirarCombo", 0);
            }
        }
        else if (Dir1.y < Dir1.x / 3)
        {
            if (X)
            {
                Finger1 = 3;
                ControladorCombos.BroadcastMessage("GirarCombo", 2);
            }
            else if (!X)
            {
                Finger1 = 4;
                ControladorCombos.BroadcastMessage("GirarCombo", 3);
            }
        }

        PosIniTouch = Vector2.zero;
        PosFinTouch = Vector2.zero;
    }

    public virtual void CalcularDir2(Vector2 Dir2)
    {
        bool X = false;
        bool Y = false;
        if (PosFinTouch1.x < PosIniTouch1.x)
            X = false;
        else if (PosFinTouch1.x > PosIniTouch1.x)
            X = true;

        if (PosFinTouch1.y < PosIniTouch1.y)
            Y = false;
        else if (PosFinTouch1.y > PosIniTouch1.y)
            Y = true;

        Dir2.y = Mathf.Abs(Dir2.y);
        Dir2.x = Mathf.Abs(Dir2.x);
        // For the second finger only an upward swipe sends a message, with the same value 4 as the
        // two-finger case; the other directions only set Finger2.
        if (Dir2.x < Dir2.y / 3)
        {
            if (Y)
            {
                Finger2 = 1;
                ControladorCombos.BroadcastMessage("GirarCombo", 4);
            }
            else if (!Y)
                Finger2 = 2;
        }
        else if (Dir2.y < Dir2.x / 3)
        {
            if (X)
                Finger2 = 3;
            else if (!X)
                Finger2 = 4;
        }

        PosIniTouch1 = Vector2.zero;
        PosFinTouch1 = Vector2.zero;
    }

    public virtual IEnumerator Contar()
    {
        if (!contando)
        {
            contando = true;
            yield return new WaitForSeconds(1);
            // With tiempo 3: after one second it shows 2 and chains, then 1 and chains, then 0 and
            // stops with contando true. Starting at 0 or below waits a second and changes nothing.
            if (tiempo == 1)
            {
                tiempo--;
                texto1.text = tiempo.ToString();
                texto2.text = tiempo.ToString();
                contando = true;
            }
            else if (tiempo > 1)
            {
                tiempo--;
                texto1.text = tiempo.ToString();
                texto2.text = tiempo.ToString();
                EmpezarConteo();
            }
        }

        yield break;
    }

    public virtual void EmpezarConteo()
    {
        // Clearing contando first lets the new Contar pass its guard.
        contando = false;
        StartCoroutine(Contar());
    }

    public virtual void LoadMenu()
    {
        // Loads the scene named MenuCarga, replacing the current one.
        Application.LoadLevel("MenuCarga");
    }

    public virtual void Main()
    {
    }
}
