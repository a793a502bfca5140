/*
 * Drives a garage scene built in code through a drag, a release and a selection, checking that the
 * row of cars follows the pointer, snaps to the next car, shows only the current car's button, and
 * that selecting builds the main scene and stores the choice. Scenes are builder callbacks
 * registered on Engine, and Input is fed by setting mouse position and button before each
 * Engine.Step.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Choosing a car in the garage (J4).</summary>
public class GarageTests : TestHost
{
    [Fact]
    public void DragMovesTheRowReleaseSnapsToTheNextCarAndSelectStartsIt()
    {
        // Filled in by the scene builder so the test can reach objects created inside it; "main"
        // only raises a flag, which is how selecting is observed.
        bool mainBuilt = false;
        GameObject row = null;
        GameObject garage = null;
        Engine.RegisterScene("main", () => mainBuilt = true);
        Engine.RegisterScene("Garage", () =>
        {
            row = new GameObject("Cars");
            garage = new GameObject("Garage");
            garage.AddComponent<XmlBehaviorTree>().XmlTree = Tree("Garage");
            // Three cars, matching the three SelectCurent objects made below.
            garage.GetComponent<Blackboard>().SetValue("NumCars", 3);
            garage.AddComponent<IfTouchMove>();
            // Every movement component works on the same row transform, so the drag and the snap
            // move one object.
            garage.AddComponent<MoveByDirX>().obj = row.transform;
            garage.AddComponent<CanMoveNext>().obj = row.transform;
            garage.AddComponent<MoveObjectToNextPos>().Obj = row.transform;
            SelectNextPos next = garage.AddComponent<SelectNextPos>();
            next.Obj = row.transform;
            // The snap distance: after release the row is expected near -3.49, one Size to the
            // left.
            next.Size = 3.49f;
            for (int i = 0; i < 3; i++)
            {
                SelectCurent select = new GameObject("Select" + i).AddComponent<SelectCurent>();
                select.transform.parent = garage.transform;
                // Id is the index compared with the blackboard's CurentCar, deciding which button
                // is shown.
                select.Id = i;
                select.Ui = new GameObject("Button").AddComponent<Button>();
                select.Ui.transform.parent = select.transform;
            }
        });
        SceneManager.LoadScene("Garage");
        SelectCurent[] selects = garage.GetComponentsInChildren<SelectCurent>();
        // Reads each button's activeSelf in child order, Select0 to Select2.
        Func<bool[]> shown = () => Array.ConvertAll(selects, s => s.Ui.gameObject.activeSelf);
        Engine.Step(10);
        Assert.Equal(new[] { true, false, false }, shown());

        // The press gets a frame of its own before any movement.
        Input.mousePosition = new Vector3(500f, 400f, 0f);
        Input.SetMouseButton(0, true);
        Engine.Step();
        // Twelve moves of -25 px, 300 px leftward in all.
        for (int i = 0; i < 12; i++)
        {
            Input.mousePosition += new Vector3(-25f, 0f, 0f);
            Engine.Step();
        }
        // 300 px at MoveByDirX's Speed 0.4 over 12 frames of 1/60 s.
        Assert.InRange(row.transform.position.x, -2.01f, -1.99f);

        Input.SetMouseButton(0, false);
        // 120 frames, two seconds, for the snap to finish.
        Engine.Step(120);
        Assert.InRange(row.transform.position.x, -3.59f, -3.39f);
        Assert.Equal(1, garage.GetComponent<Blackboard>().GetValue<int>("CurentCar"));
        Assert.Equal(new[] { false, true, false }, shown());

        selects[1].Select();
        Assert.True(mainBuilt);
        Engine.Reset();
        // The stored choice is read after Engine.Reset, so it is expected to outlast the reset.
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar", 0));
    }
}
