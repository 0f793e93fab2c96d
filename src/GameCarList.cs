/*
 * Among this object's children, keeps active only the car whose index is stored under "playerCar",
 * defaulting to 0. It moves that car to the "StartPoint" object and hands it to the camera rig's
 * AutoCam as its target.
 */
using UnityEngine;

public class GameCarList : MonoBehaviour
{
    public Transform[] carList;
    int currentCar = 0;
    Transform carStartPointT;
    Transform autoCamT;

    void Start()
    {
        int i = 0;

        if (PlayerPrefs.HasKey("playerCar"))
        {
            currentCar = PlayerPrefs.GetInt("playerCar");
        }

        InitGO();

        // Rebuilt from child order, replacing any Inspector assignment. The saved index must be
        // below the child count, or the indexing below throws.
        carList = new Transform[transform.childCount];
        foreach (Transform car in transform)
        {
            carList[i++] = car;
            // i has already been incremented, so i - 1 is the index of the current child.
            if (i - 1 != currentCar)
            {
                car.gameObject.SetActive(false);
            }
        }

        if (carStartPointT)
        {
            carList[currentCar].transform.position = carStartPointT.position;
            carList[currentCar].transform.rotation = carStartPointT.rotation;
        }

        if (autoCamT)
        {
            autoCamT.gameObject.GetComponent<AutoCam>().SetTarget(carList[currentCar]);
        }
    }

    void InitGO()
    {
        // A failed Find leaves the field null and skips the placement or camera step below.
        try
        {
            carStartPointT = GameObject.Find("StartPoint").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject StartPoint not found. This is NO GOOD !");
        }
        try
        {
            autoCamT = GameObject.Find("Multipurpose Camera Rig").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject Multipurpose Camera Rig not found. This is NO GOOD !");
        }
    }
}
