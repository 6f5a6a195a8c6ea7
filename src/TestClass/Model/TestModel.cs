/*
 * Steps an id in a UIInput down or up by one on left and right clicks and shows the matching
 * asset. Ids below 1000 load as a background through ModelLoader, and ids from 1000 up go to the
 * plant model manager. Each step destroys the last background first.
 */
using UnityEngine;
using System.Collections;

public class TestModel : MonoBehaviour
{
    public UIInput inputScriptTest;
    public ManagePlantModelTest plantModelManager;
    GameObject backGround;

    void Start()
    {
    }

    void OnLeftClicked(GameObject go)
    {
        string str = inputScriptTest.text;
        // Text that is not a whole number makes int.Parse throw, so the field and scene stay as
        // they were.
        int tmpinput = int.Parse(str);
        inputScriptTest.text = (tmpinput - 1).ToString();
        if (backGround)
        {
            GameObject.Destroy(backGround);
        }
        // Stepping down from 1000 loads background 999; stepping up from 999 reaches 1000 and
        // loads a plant model.
        if (tmpinput - 1 < 1000)
        {
            StartCoroutine(loadBackground(tmpinput - 1));
        }
        else
        {
            plantModelManager.initPlantModel(tmpinput - 1);
        }
    }

    void OnRightClicked(GameObject go)
    {
        string str = inputScriptTest.text;
        int tmpinput = int.Parse(str);
        inputScriptTest.text = (tmpinput + 1).ToString();
        if (backGround)
        {
            GameObject.Destroy(backGround);
        }
        if (tmpinput + 1 < 1000)
        {
            StartCoroutine(loadBackground(tmpinput + 1));
        }
        else
        {
            plantModelManager.initPlantModel(tmpinput + 1);
        }
    }
    IEnumerator loadBackground(int id)
    {
        ModelLoader bgloader = new ModelLoader(id);

        yield return StartCoroutine(bgloader.createGameObject());
        backGround = bgloader.getGameObject();

        // A failed load falls back to the asset with id 1.
        if (backGround == null)
        {
            ModelLoader bgloader1 = new ModelLoader(1);//小怪兽图片

            yield return StartCoroutine(bgloader1.createGameObject());
            backGround = bgloader1.getGameObject();//小怪兽背景 
            bgloader1 = null;
        }
    }
}
