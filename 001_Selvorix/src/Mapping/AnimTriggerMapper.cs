/*
 * Translates an interop animation trigger into the program's own trigger type. The two click kinds
 * are folded into one, and every other value, listed or unknown, becomes None.
 */
using Selvorix.PPT2HTML5.PowerPoint;
using Microsoft.Office.Interop.PowerPoint;

namespace Mapping
{
    internal class AnimTriggerMapper
    {
        public static PAnimTriggerType ToAnimTriggerType(MsoAnimTriggerType trigger)
        {
            switch (trigger)
            {
                // Page clicks and shape clicks both become OnClick, so which of the two was
                // clicked is lost after mapping.
                case MsoAnimTriggerType.msoAnimTriggerOnPageClick:
                case MsoAnimTriggerType.msoAnimTriggerOnShapeClick:
                    {
                        return PAnimTriggerType.OnClick;
                    }

                case MsoAnimTriggerType.msoAnimTriggerWithPrevious:
                    {
                        return PAnimTriggerType.WithPrevious;
                    }

                case MsoAnimTriggerType.msoAnimTriggerAfterPrevious:
                    {
                        return PAnimTriggerType.AfterPrevious;
                    }

                // Bookmark and mixed triggers have no counterpart here and are treated as having
                // no trigger.
                case MsoAnimTriggerType.msoAnimTriggerNone:
                case MsoAnimTriggerType.msoAnimTriggerOnMediaBookmark:
                case MsoAnimTriggerType.msoAnimTriggerMixed:
                    {
                        return PAnimTriggerType.None;
                    }
            }

            // Reached only by values not listed above, so any unlisted trigger also maps to None.
            return PAnimTriggerType.None;
        }
    }
}
