using UnityEngine.Events;

namespace ImageControl
{
    /// <summary>
    /// 运行时图片点击事件
    /// </summary>
    [System.Serializable]
    public class ImageClickedEvent : UnityEvent
    {
    }
}
