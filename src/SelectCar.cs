/*
 * A button that passes a click to the CarList component on the "CarList" object, going to the next
 * or previous car or choosing the current one according to action.
 */
using UnityEngine;

public class SelectCar : Button1
{
    public enum Action
    {
        Next,
        Prev,
        Select
    };

    public Action action;

    Transform carListT;
    CarList carList;

    /// <summary>
    /// The lookup runs in Awake, so "CarList" must exist when this button wakes. If it is not
    /// found, carList stays null, and ButtonClick needs it to be set.
    /// </summary>
    void Awake()
    {
        InitGO();
        if (carListT)
            carList = carListT.gameObject.GetComponent<CarList>();
    }

    void InitGO()
    {
        try
        {
            carListT = GameObject.Find("CarList").transform;
        }
        catch
        {
            Debug.LogWarning("GameObject CarList not found. This is NO GOOD !");
        }
    }

    public override void ButtonClick()
    {
        switch (action)
        {
            case Action.Next:
                carList.NextCar();
                break;
            case Action.Prev:
                carList.PrevCar();
                break;
            case Action.Select:
                carList.ChooseCar();
                break;
        }
    }
}
