// Stand-in for the app store's billing: every purchase is answered "not paid"; only a test's own call may change that.
using System;
using UnityEngine;

public static class Store
{
    static bool paid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Debug.Log("Store: purchase " + productId + (paid ? " paid" : " not paid"));
        onResult(paid);
    }

    // tests only
    public static void AnswerPaid(bool isPaid)
    {
        paid = isPaid;
    }
}
