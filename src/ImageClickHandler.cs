/*
 * Turns left-button clicks on its GameObject into an invocation of OnClick. ImageControl adds this
 * handler during its awake step and hands over its own OnClick instance, so listeners added to the
 * control fire when the image is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace ImageControl
{
    /// <summary>
    /// 图片点击器
    /// </summary>
    public class ImageClickHandler : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [FormerlySerializedAs("onClick")]
        [SerializeField]
        ImageClickedEvent _onClick = new ImageClickedEvent();

        /// <summary>
        /// 单击事件
        /// </summary>
        public ImageClickedEvent OnClick
        {
            get { return _onClick; }
            // Replacing the event drops listeners that were added to the previous instance;
            // ImageControl assigns its shared event through this setter.
            set { _onClick = value; }
        }

        /// <summary>
        /// 指针按下事件
        /// </summary>
        /// <param name="eventData">事件源</param>
        public void OnPointerDown(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 指针抬起事件
        /// </summary>
        /// <param name="eventData">事件源</param>
        public void OnPointerUp(PointerEventData eventData)
        {
        }

        /// <summary>
        /// 指针点击事件
        /// </summary>
        /// <param name="eventData">事件源</param>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Right and middle button clicks stop here, so only a left click reaches Press.
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            Press();
        }

        /// <summary>
        /// 触发单击事件
        /// </summary>
        void Press()
        {
            OnClick.Invoke();
        }
    }
}
