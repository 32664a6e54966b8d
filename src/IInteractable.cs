/*
 * Interface exposing a category string, which the default GetInteractType returns.
 */
using UnityEngine;

public interface IInteractable
{
    string category { get; set; }

    public string GetInteractType()
    {
        return category;
    }

    void DoNothing();
}
