using UnityEngine;

public class TestList : MonoBehaviour
{

    public UIGrid listGrid;
    public GameObject cellPrefab;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 50; i++)
        {
            CommonFunc.CreateGameObject(listGrid.gameObject, cellPrefab);
        }

        listGrid.Reposition();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
