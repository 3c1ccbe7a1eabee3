/*
 * Holds the group settings of an accordion UI: whether transitions are instant or tweened, and how
 * long a tween lasts (0.3 seconds by default). It requires a VerticalLayoutGroup,
 * ContentSizeFitter and ToggleGroup on the same object, and has no behaviour of its own.
 */
namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        public enum Transition
        {
            Instant,
            Tween
        }

        /// <summary>
        /// These fields are serialized for the Inspector. The properties store any value unchecked,
        /// including a zero or negative duration.
        /// </summary>
        [SerializeField]
        private Transition m_Transition;
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

	    public float transitionDuration
	    {
		    get { return m_TransitionDuration; }
		    set { m_TransitionDuration = value; }
	    }
    }
}
