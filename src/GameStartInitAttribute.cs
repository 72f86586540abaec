/*
 * Tags methods with an integer order, read back through GetOrder; each construction also writes a
 * log line.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class GameStartInitAttribute : Attribute {
    private int Order;

    public GameStartInitAttribute(int order) {
        Debug.Log("游戏开始初始化");
        Order = order;
    }

    public int GetOrder => Order;
}
