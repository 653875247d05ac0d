using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
/// <summary>
/// 挂载在场景一使用并绑定要跳转的场景
/// </summary>
public class LoadScence : MonoBehaviour
{
    [SerializeField]    //获取私有对象 并在Unity 中编辑
    private float WaitTime;
    [SerializeField]    //获取私有对象 并在Unity 中编辑
    private string ScenceName;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// 协程 等待 WaitTime 秒后加载场景
    /// </summary>
    /// <returns></returns>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(WaitTime);  //执行等待
        SceneManager.LoadScene(ScenceName);     //加载场景
    }
}
