/*
 * Contract for launching a survey from a SurveyModel, reporting back through a bool callback; the
 * int id may be null.
 */
using System;

namespace KiltaMobiili.AppComponents
{
    public interface ISurveyMonkey
    {
        void Launch(SurveyModel model, Action<bool> completion, int? tahodId);
    }
}
