using System.Collections.Generic;

namespace lib
{
    /// <summary>
    /// A lesson's progress record, saved as "&lt;lessonID&gt;.Info": one ActivityData per scene.
    /// </summary>
    [System.Serializable]
    public class LessonData
    {
        public List<ActivityData> data = new List<ActivityData>();
    }
}
