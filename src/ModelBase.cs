using System;

/// <summary>
/// Base for models that publish value changes and achievement messages to subscribers.
/// </summary>
public class ModelBase
{
    public event EventHandler<ValueUpdateEvenArgs> ValueUpdateEvent;
    public event EventHandler<AchievementEventArgs> AchievementEvent;

    public void DispatchValueUpdateEvent(EventMessage key, object oldValue = null, object newValue = null)
    {
        // The handler is copied to a local before the null check, so an unsubscribe on another
        // thread between the check and the call cannot make it null.
        EventHandler<ValueUpdateEvenArgs> handler = ValueUpdateEvent;
        if (handler != null)
        {
            handler(this, new ValueUpdateEvenArgs(key, oldValue, newValue));
        }
    }

    /// <summary>
    /// Overload for callers that already built the args; the same instance reaches every handler.
    /// </summary>
    public void DispatchValueUpdateEvent(ValueUpdateEvenArgs args)
    {
        EventHandler<ValueUpdateEvenArgs> handler = ValueUpdateEvent;
        if (handler != null)
        {
            handler(this, args);
        }
    }

    /// <summary>
    /// Any number of extra values may be passed; handlers receive them unchanged in args.
    /// </summary>
    public void DispatchAchievementEvent(AchievementMessage key, params object[] args)
    {
        EventHandler<AchievementEventArgs> handler = AchievementEvent;
        if (handler != null)
        {
            handler(this, new AchievementEventArgs(key, args));
        }
    }
}

/// <summary>
/// The parameterless constructor leaves key at its default and both values null until set.
/// </summary>
public class ValueUpdateEvenArgs : EventArgs
{
    /// <summary>
    /// Constructor of ValueUpdateEvenArgs
    /// </summary>
    /// <param name="key">Key of update event.</param>
    /// <param name="oldValue">The old value before updating.</param>
    /// <param name="newValue">The new value after updating.</param>
    public ValueUpdateEvenArgs(EventMessage key, object oldValue, object newValue)
    {
        this.key = key;
        this.oldValue = oldValue;
        this.newValue = newValue;
    }

    /// <summary>
    /// Constructor of ValueUpdateEvenArgs
    /// </summary>
    public ValueUpdateEvenArgs()
    {
    }

    /// <summary>Key of update event.</summary>
    public EventMessage key
    {
        set;
        get;
    }

    /// <summary>The old value before updating.</summary>
    public object oldValue
    {
        set;
        get;
    }

    /// <summary>The new value after updating.</summary>
    public object newValue
    {
        set;
        get;
    }
}
public class AchievementEventArgs : EventArgs
{
    /// <summary>
    /// Constructor of AchievementEventArgs
    /// </summary>
    /// <param name="key">Key of achievements event.</param>
    /// <param name="args">Params that carried from calling of dispatch.</param>
    public AchievementEventArgs(AchievementMessage key, object[] args)
    {
        this.key = key;
        this.args = args;
    }

    /// <summary>
    /// Constructor of AchievementEventArgs.
    /// </summary>
    public AchievementEventArgs()
    {

    }

    /// <summary>Key of achievements event.</summary>
    public AchievementMessage key
    {
        set;
        get;
    }

    /// <summary>Params that carried from calling of dispatch.</summary>
    public object[] args
    {
        set;
        get;
    }
}
