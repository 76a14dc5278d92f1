/*
 * Registers itself in the static MyVars; OnMenuBtnClick hides this GameObject, and OnMenuBtnClick1
 * has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpriteRenderMenu : MonoBehaviour
{

    public static SpriteRenderMenu MyVars;

    public GameObject MenUtestItem, MyMenuContainer;

    void Start()
    {

    }

    void Awake()
    {
        MyVars = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnMenuBtnClick()
    {

        gameObject.SetActive(false);

    }

    public void OnMenuBtnClick1()
    {
        
    }

}
