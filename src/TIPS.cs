/*
 * Shows short messages on the Canvas this component is attached to. Each call instantiates the
 * "TIP" prefab from Resources, writes the text into its first child's Text and destroys it after
 * 0.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TIPS : MonoBehaviour
{
    public GameObject Msg;
    public Transform _Canvas;
    void Start()
    {
        // Start must run before ShowMessage, because both the prefab and the canvas transform are
        // set here.
        Msg = Resources.Load("TIP", typeof(GameObject)) as GameObject;
        _Canvas = GetComponent<Canvas>().transform;
    }

    public void ShowMessage(string msg)
    {

        GameObject Message = Instantiate(Msg, _Canvas);   //新建消息 并传入Canvas
        Message.transform.GetChild(0).GetComponent<Text>().text = msg;   //设置内容
        Message.transform.SetAsLastSibling();       //放置到最底层    先显示之前的消息
        if (!Message.activeInHierarchy)
        {
            Message.SetActive(true);
        }
        // Each message gets its own timer, so several tips can be shown at once.
        StartCoroutine(_OnDestroy(Message));
    }

    public IEnumerator _OnDestroy(GameObject obj)
    {
        yield return new WaitForSeconds(.7f);
        DestroyImmediate(obj);
    }
}
