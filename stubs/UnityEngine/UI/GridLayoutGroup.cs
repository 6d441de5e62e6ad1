// Stand-in for the Unity engine: GridLayoutGroup (cell size, spacing, column/row constraint kept as data; children are not arranged).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected int m_ConstraintCount = 2;

        protected GridLayoutGroup() { }

        /// <summary>The number of columns or rows the constraint fixes; at least 1.</summary>
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
    }
}
