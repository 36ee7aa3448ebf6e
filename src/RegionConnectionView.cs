/*
 * Base view for a drawn connection between two regions, with virtual hooks that subclasses
 * override. setConnection stores the origin and connection only when both ids are valid and then
 * calls update; the container view uses onRemove, setEnabled, enableColliders and destroy to
 * manage each child.
 */
using UnityEngine;

// DO NOT CHANGE THE OF FILE !

public class RegionConnectionView : MonoBehaviour
{
    protected RegionConnection pConnection;
    /// <summary>
    /// Stays at the no-id value until setConnection accepts a valid origin.
    /// </summary>
    protected RegionId startRegion = (RegionId)(TallenorId.noID);

    public RegionConnectionView()
    { }

    public RegionConnection connection
    {
        get
        {
            return pConnection;
        }
    }

    void Awake()
    { }

    public virtual void setConnection(RegionId origin, RegionConnection connection)
    {

        // A rejected call keeps the previous origin and connection and does not call update.
        if (!origin.valid())
        {
            return;
        }

        if (connection == null)
        {
            return;
        }

        if (!connection.idRegion.valid())
        {
            return;
        }

        startRegion = origin;

        pConnection = connection;

        update();
    }

    public virtual void update()
    {
    }

    public virtual void setEnabled(bool enabled)
    {
        gameObject.SetActive(enabled);
    }

    public virtual bool onRemove(RegionConnection connection)
    {
        // Returning true lets RegionConnectionsView.removeConnection go on to compare connection
        // ids; subclasses can return false to keep their object.
        return true;
    }

    public virtual void enableColliders(bool enable)
    { }

    public virtual void destroy()
    {
        Destroy(gameObject);
    }

}
