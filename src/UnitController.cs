using UnityEngine;

public class UnitController : MonoBehaviour
{

    //public//variables to set in initializing
    public UnitType type;
    [Header("customize unit here")]
    public string unitName = "name Here";
    public int hpMax = 10; //unit life max
    public int damageMin = 2;//min damage a unit can deal
    public int damageMax = 4;//max damage dealt
    public float attackRange = 2.5f;//range of melee attack and can move if not using all a.p.
    public int actionPointsMax = 10; //the action poits a unit has max
    public int attackAPcost = 4;//cost of attack to subtract action points. should at least be smaller than 1/3 of action points
    public float cameraSpeed = 4; //how fast control reaction to mouse feels
    public int myPosX = 10; //start pos of unit: x-pos in grid
    public int myPosY = 10; //start pos of unit: y-pos in grid

    //internalStartValues
    [Header("set internally")]
    public int hpCurrent; //internal life var
    public int actionPointsCurrent;//internal actionAP var
    public Player player;

    public bool _IamActive = false;//Tage current unit as active
    public bool _IamDead = false;//Tage dead when hp below 0
    public Camera _myCamera;

    private GameObject hitEffect;
    private Hex myOldHex;//needed to set new pos as actual unit pos
    private bool attackPossible = false;
    private bool movePossible = false;
    private Vector3 lerpTarget;
    private bool startLerp = false;
    private MeeGUI meeGUI;

    public enum UnitType
    {
        Bear,
        Wolf,
        Lin,
        Fish
    }

    public enum Player
    {
        Player1,
        Player2
    }

    void Start()
    {
        meeGUI = GameObject.Find("MeeGUI").GetComponent<MeeGUI>();

        if (meeGUI == null)
        {
            Debug.LogWarning("no meeGUI found");
        }

        hitEffect = Instantiate(Resources.Load("PoowEffect")) as GameObject;
        // false keeps the effect's local offset relative to the unit.
        hitEffect.transform.SetParent(transform, false);
    }

    void Update()
    {
        // Only the active unit reads input and moves its camera.
        if (_IamActive)
        {
            getPossibleInteraction();
            updateCameraAngle();
            UpdateGUI();

            if (startLerp)
            {
                // Moves 10% of the remaining distance each frame and stops within 0.1, so the
                // speed depends on frame rate.
                transform.position = Vector3.Lerp(transform.position, lerpTarget, 0.1f);
                if (Vector3.Distance(transform.position, lerpTarget) < 0.1f)
                {
                    startLerp = false;
                }
            }
        }
    }

    private void UpdateGUI()
    {
        meeGUI.updateGUI(type, player, hpCurrent, hpMax, damageMin, damageMax, actionPointsCurrent, actionPointsMax, attackPossible, movePossible);
    }

    void checkIfDead()
    {
        // Exactly 0 hp already counts as dead.
        if (hpCurrent <= 0)
        {
            _IamDead = true;
        }
        else
        {
            _IamDead = false;
        }
    }


    public void nextUnit()
    {
        // handOver makes its own FindObjectsOfType call, so this index only lines up if both calls
        // list the units in the same order.
        handOver(player, System.Array.IndexOf(FindObjectsOfType<UnitController>(), this));
    }

    public void endTurn()
    {
        // Only the opposing side's action points are refilled, before control passes to them.
        foreach (UnitController unit in FindObjectsOfType<UnitController>())
        {
            if (unit.player != player)
            {
                unit.SetNewTurn();
            }
        }
        // -1 makes the search start at index 0.
        handOver(player == Player.Player1 ? Player.Player2 : Player.Player1, -1);
    }

    void handOver(Player toPlayer, int after) //to toPlayer's next living unit
    {
        UnitController[] units = FindObjectsOfType<UnitController>();
        for (int i = 1; i <= units.Length; i++)
        {
            // Wraps around, checking every unit once, starting just after 'after' and ending on
            // 'after' itself. With 4 units and after = 2 the order is 3, 0, 1, 2.
            UnitController unit = units[(after + i) % units.Length];
            if (unit.player == toPlayer && !unit._IamDead)
            {
                // If no living unit of toPlayer is found, nothing changes and the current unit
                // stays active.
                setMeInActive();
                unit.setMeActive();
                return;
            }
        }
    }

    void updateCameraAngle()
    {
        Vector3 rot = new Vector3(-Input.GetAxisRaw("Mouse Y"), Input.GetAxisRaw("Mouse X"), 0);
        _myCamera.transform.Rotate(rot * cameraSpeed);
        // Pitch and yaw together build up roll, so z is cleared after every rotation.
        rot = _myCamera.transform.localEulerAngles;
        rot.z = 0;
        _myCamera.transform.localEulerAngles = rot;
    }

    void getPossibleInteraction()
    {
        // Cleared every frame so the GUI only shows what the current target allows.
        attackPossible = false;
        movePossible = false;

        GameObject tempTarget = checkTarget();

        if (tempTarget != null)
        {
            if (tempTarget.transform.tag == "feld")
            {
                isMovingPossible(tempTarget);
            }

            if (tempTarget.transform.tag == "unit")
            {
                isAttackingPossible(tempTarget);
            }
        }
    }

    void isMovingPossible(GameObject tempField)
    {
        Hex temp = tempField.GetComponent<Hex>();

        // Action points must exceed the step cost; equal points are not enough.
        if (actionPointsCurrent > HexGrid.CalculateStepCost(temp) && !temp.isOccupied)
        {
            int tempX = Mathf.Abs(myPosX - temp.x);
            int tempZ = Mathf.Abs(myPosY - temp.y);

            // Only hexes at most one step away in both x and y count, diagonals included.
            if (tempX < 2 && tempZ < 2)
            {
                movePossible = true;

                if (Input.GetMouseButtonDown(0))
                {
                    moveTo(tempField);
                }
            }
        }
    }

    void isAttackingPossible(GameObject tempUnit)
    {
        UnitController temp = tempUnit.GetComponent<UnitController>();
        // Strictly greater: with attackAPcost 4, a unit with exactly 4 points cannot attack.
        if (actionPointsCurrent > attackAPcost && temp.player != player && !temp._IamDead)
        {
            float distance = Vector3.Distance(this.transform.position, tempUnit.transform.position);

            if (attackRange > distance)
            {
                attackPossible = true;

                if (Input.GetMouseButtonDown(0))
                {
                    attack(tempUnit);
                }
            }
        }
    }

    void moveTo(GameObject targetField) //moves of unit to specific field position
    {
        RaycastHit hit;
        // Casts down from 50 above the field to find its surface point. With no hit, the unit
        // doesn't move and no action points are spent.
        if (Physics.Raycast(targetField.transform.position + Vector3.up * 50, Vector3.down, out hit, 100.0f))
        {
            lerpTarget = hit.point;
            startLerp = true;
            myPosX = targetField.GetComponent<Hex>().x;
            myPosY = targetField.GetComponent<Hex>().y;
            targetField.GetComponent<Hex>().isOccupied = true;

            // On the first move there is no old hex, so only the new one gets marked.
            if (myOldHex != null)
            {
                myOldHex.isOccupied = false;
            }

            myOldHex = targetField.GetComponent<Hex>();
            actionPointsCurrent -= HexGrid.CalculateStepCost(targetField.GetComponent<Hex>()); //sets new action point count
        }
        else
        {
            print("No Raycasthit on field Found");
        }
    }

    void attack(GameObject tempUnit)
    {
        // The int Random.Range excludes its maximum, so +1 lets damageMax be rolled; 2 and 4 give
        // 2, 3 or 4.
        tempUnit.GetComponent<UnitController>().hurtMe(Random.Range(damageMin, damageMax + 1));
        print("atacked" + tempUnit.name);
        actionPointsCurrent -= attackAPcost; //sets new action point count
        GetComponent<AudioSource>().Play();
    }

    GameObject checkTarget()
    {
        // A unit at the screen centre wins over a field hit at 10% screen height.
        GameObject temp = checkHit(0.5f); //checkCenter
        if (temp != null)
        {
            if (temp.transform.tag == "unit")
            {
                return temp;
            }
        }

        temp = checkHit(0.1f); //checkLowerPartOfScreen
        if (temp != null)
        {
            if (temp.transform.tag == "feld")
            {
                return temp;
            }
        }

        return null;
    }

    GameObject checkHit(float screenHeight)
    {
        RaycastHit hit;
        // Viewport coordinates run from 0 to 1; x 0.5 is the horizontal centre.
        Ray ray = _myCamera.ViewportPointToRay(new Vector3(0.5f, screenHeight, 0));

        if (Physics.Raycast(ray, out hit))
        {
            return hit.transform.gameObject;
        }

        return null;
    }

    public void hurtMe(int dmg) //function that lets other units hurt me. the other unit just gives me the damage points as int and not the whole unit itself
    {
        hpCurrent -= dmg;
        checkIfDead();

        hitEffect.GetComponent<ParticleSystem>().Play();
    }

    public void setMeActive()//change Camera
    {
        // The tag makes Camera.main return this unit's camera.
        _myCamera.gameObject.tag = "MainCamera";
        _myCamera.gameObject.SetActive(true);
        _IamActive = true;
    }

    public void setMeInActive()//change Camera
    {
        _myCamera.gameObject.tag = "Untagged";
        _myCamera.gameObject.SetActive(false);
        _IamActive = false;
    }

    public void SetNewTurn()//starts new turn and gives action points
    {
        // Resets the points to the maximum rather than adding to what is left.
        actionPointsCurrent = actionPointsMax;
    }

    /// <summary>
    /// Sets hp and alive state only; action points are left as they are.
    /// </summary>
    public void SetInitialValues(int posX, int posY)
    {
        hpCurrent = hpMax;//set current life to max life
        _IamDead = false;//unit is alive
        myPosX = posX;//set start value x wuch is next to base
        myPosY = posY;//set start value y wuch is next to base
    }
}
