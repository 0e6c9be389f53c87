using UnityEngine;

/// <summary>
/// Store id of layer to try to avoid use any hardcoded id from layer.
/// </summary>
public class LayerId
{
    /// <summary>
    /// Layer of game.
    /// </summary>
    public int id { get; private set; }

    /// <summary>
    /// Layer of 2.5D sync objects (between 2D and 3D "worlds").
    /// </summary>
    public int syncLayerId { get; private set; }

    /// <summary>
    /// -1 is the default when no sync layer is given.
    /// </summary>
    public LayerId(int id, int syncLayerID = -1)
    {
        this.id = id;
        this.syncLayerId = syncLayerID;
    }
}
