/*
 * Serializable container for the player's principal task list, everyday task list and single
 * ten-video task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[Serializable]
public class GameTaskModel {


    public List<Task> principalTask = new List<Task>();
    public List<Task> everydayTask = new List<Task>();

    public Task TenEveryTask = new Task();

}
