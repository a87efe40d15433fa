/*
 * Declares a callback shape reporting a progress value for an ID, completing through an
 * Action<bool>.
 */
using System;
namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
