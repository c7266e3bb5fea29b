/*
 * Moves the camera along x, either by following the manager's soldier or by mouse-drag panning,
 * and keeps it between minDis and maxDis. Start launches the FollowCam coroutine, which lerps
 * toward the soldier after every physics step once GameSystem reports the game has started. Update
 * handles dragging only while cameraAutoCheck is false. The two button handlers switch modes by
 * swapping which button is visible and by starting or stopping the coroutine by its string name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
    public GameObject cameraAutoTrue_Btn;
    public GameObject cameraAutoFalse_Btn;

    public Transform temp;
    public Vector3 cameraPosition;
    private MySoldierManager mySoldierManager;
    public float followSpeed = 1.0f;

    public static CameraHandler instance;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // If no object carries this tag, this line throws and the rest of Start does not run.
        mySoldierManager = GameObject.FindGameObjectWithTag("MySoldierManager").GetComponent<MySoldierManager>();

        // 카메라 시작
        StartCoroutine("FollowCam");
        Camera.main.orthographicSize = 8.0f;

        minDis = -0.43f;
        maxDis = 8.0f;

        // Auto-follow is on at start, but both toggle buttons stay hidden until CameraAutoTrue or
        // CameraAutoFalse shows one.
        cameraAutoTrue_Btn.SetActive(false); cameraAutoFalse_Btn.SetActive(false); cameraAutoCheck = true;

    }

    // Update is called once per frame
    public void Update()
    {
        if(cameraAutoCheck.Equals(false))
        {
            if (Input.GetMouseButtonDown(0))
            {
                bDragging = true;
                oldPos = transform.position;
                // Viewport coordinates run from 0 to 1 across the screen, so drag distance is a
                // fraction of the screen that panSpeed then scales.
                panOrigin = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            }
            if (Input.GetMouseButton(0))
            {
                Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition) - panOrigin;
                pos.y = 0;
                // 장애물 에리어에 벗어나면은 제한걸기
                if (transform.position.x >= minDis)
                {
                    if (transform.position.x <= maxDis)
                    {
                        // The drag is negated so the view moves opposite to the pointer. For
                        // example, dragging right by 0.1 of the screen with panSpeed 10 puts the
                        // camera 1 unit left of oldPos, and the next line clamps it to the limits.
                        transform.position = oldPos + -pos * panSpeed;
                        transform.position = new Vector3(Mathf.Clamp(transform.position.x, minDis, maxDis), transform.position.y, transform.position.z);
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                // 카메라가 장애물을 벗어나지 않게 벗어나면 나오기 
                if (transform.position.x < minDis) { transform.position = new Vector3(minDis, -2.17f, -71.4f); }
                // On release, a camera past either limit snaps to that limit and also resets y and
                // z to the fixed rest values.
                if (transform.position.x > maxDis) { transform.position = new Vector3(maxDis, -2.17f, -71.4f); }

                bDragging = false;
            }
        }
    }

    public void CameraAutoTrue()
    {
        cameraAutoTrue_Btn.SetActive(false);
        cameraAutoFalse_Btn.SetActive(true);
        cameraAutoCheck = true;
        StartCoroutine("FollowCam");
    }

    public void CameraAutoFalse()
    {
        cameraAutoTrue_Btn.SetActive(true);
        cameraAutoFalse_Btn.SetActive(false);
        cameraAutoCheck = false;
        // Stopping by name only halts coroutines started with the same string, so this name must
        // match the one used in Start and CameraAutoTrue.
        StopCoroutine("FollowCam");
    }

    public void CameraStartPosition()
    {
        // This rest spot sits at the left limit and uses the same fixed y and z as the follow
        // branches.
        Vector3 tempPosition = new Vector3(minDis, -2.17f, -71.4f);
        transform.position = tempPosition;
    }

    IEnumerator FollowCam()
    {
        while(true)
        {
            if(GameSystem.instance.isStart)
            {
                if(SoldierActiveCheck())
                {
                    FirstSoldier();
                }
                else
                {
                    // With no active soldier the target is cleared, which sends the camera back to
                    // its start position below.
                    temp = null;
                }

                if (temp != null)
                {
                    // When the player object is on layer 12, the camera leads the soldier by 2.5
                    // units in x; otherwise it centres on the soldier.
                    if (!PlayerController.instance.player.layer.Equals(12))
                    {
                        if (temp.transform.position.x <= minDis)
                        {
                            Vector3 tempPosition = new Vector3(minDis, -2.17f, -71.4f);
                            // Each step closes the fraction followSpeed times deltaTime of the
                            // remaining gap, so with followSpeed 1 and a step of 0.02 it moves 2
                            // percent closer.
                            transform.position = Vector3.Lerp(transform.position, tempPosition, followSpeed * Time.deltaTime);
                        }
                        else if (temp.transform.position.x >= maxDis)
                        {
                            Vector3 tempPosition = new Vector3(maxDis, -2.17f, -71.4f);
                            transform.position = Vector3.Lerp(transform.position, tempPosition, followSpeed * Time.deltaTime);
                        }
                        else
                        {
                            cameraPosition.x = temp.transform.position.x;
                            cameraPosition.y = -2.17f;
                            // Inside the limits, z tracks the soldier's z minus 10, while the edge
                            // branches use the fixed -71.4.
                            cameraPosition.z = temp.transform.position.z + -10f;
                            transform.position = Vector3.Lerp(transform.position, cameraPosition, followSpeed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        if (temp.transform.position.x <= minDis)
                        {
                            Vector3 tempPosition = new Vector3(minDis, -2.17f, -71.4f);
                            transform.position = Vector3.Lerp(transform.position, tempPosition, followSpeed * Time.deltaTime);
                        }
                        else if (temp.transform.position.x >= maxDis)
                        {
                            Vector3 tempPosition = new Vector3(maxDis, -2.17f, -71.4f);
                            transform.position = Vector3.Lerp(transform.position, tempPosition, followSpeed * Time.deltaTime);
                        }
                        else
                        {
                            cameraPosition.x = temp.transform.position.x + 2.5f;
                            cameraPosition.y = -2.17f;
                            cameraPosition.z = temp.transform.position.z + -10f;
                            transform.position = Vector3.Lerp(transform.position, cameraPosition, followSpeed * Time.deltaTime);
                        }
                    }
                }
                else
                {
                    CameraStartPosition();
                }
            }
            // Resuming after each physics step makes following run at the fixed-step rate, even
            // while the game has not started.
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Sets temp to the manager's current soldier; when mySoldier is null, temp keeps its previous
    /// value and is returned unchanged.
    /// </summary>
    public Transform FirstSoldier()
    {
        if (mySoldierManager.mySoldier != null)
        {
            temp = mySoldierManager.mySoldier.transform;
            if (temp.transform.position.x < mySoldierManager.mySoldier.transform.position.x)
            {
                temp = mySoldierManager.mySoldier.transform;
            }
        }

        return temp;
    }

    /// <summary>
    /// True only when the soldier exists and its own active flag is set.
    /// </summary>
    public bool SoldierActiveCheck()
    {
        if (mySoldierManager.mySoldier != null)
        {
            if (mySoldierManager.mySoldier.activeSelf.Equals(true)) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Start overwrites minDis with -0.43 and maxDis with 8.0, so values set in the Inspector do
    /// not survive.
    /// </summary>
    public float minDis;
    public float maxDis;
    public float panSpeed;
    public bool bDragging;
    private Vector3 oldPos;
    private Vector3 panOrigin;
    public bool cameraAutoCheck;
}
