/*
 * Serializable inspector settings for a squad menu: an activate flag, squad and command values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ClassSquadMenu {
    public bool activate;
    public int squad = 2;
    public int command = 1;
}
