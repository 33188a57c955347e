/*
 * Defines ButtonType, a two-value enum distinguishing Wrong from Right.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Analytics;
using GameAnalyticsSDK;

public enum ButtonType
{
    Wrong,
    Right
}
