/*
 * Shows one child of this object at a time as the current car, starting from the index saved under
 * playerCar. NextCar and PrevCar cycle through the children with wraparound, and only ChooseCar
 * saves the index.
 */
using UnityEngine;

public class CarList : MonoBehaviour
{
    int currentCar = 0;

    void Start()
    {
        if (PlayerPrefs.HasKey("playerCar"))
        {
            currentCar = PlayerPrefs.GetInt("playerCar");
        }
        ShowCar();
    }

    public void NextCar()
    {
        currentCar = (currentCar + 1) % transform.childCount;
        ShowCar();
    }

    public void PrevCar()
    {
        // Adding childCount before subtracting keeps the sum non-negative: with 3 children, index
        // 0 goes to 2.
        currentCar = (currentCar + transform.childCount - 1) % transform.childCount;
        ShowCar();
    }

    public void ChooseCar()
    {
        PlayerPrefs.SetInt("playerCar", currentCar);
    }

    void ShowCar()
    {
        int i = 0;
        foreach (Transform car in transform)
        {
            car.gameObject.SetActive(i++ == currentCar);
        }
    }
}
