// Stand-in for StrangeIoC's context, views, mediators and commands (StrangeIoC is not served by NuGet), written from the game's calls to them.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// This stub's attribute takes no name, unlike StrangeIoC's Inject, which can take a binding name
/// to pick between values of one type.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute { }

namespace strange.extensions.mediation.impl
{
    // registers with the context at Start, so that the window its Awake made is there for the mediator
    public class View : MonoBehaviour
    {
        protected BaseWindow window;
        private MVCSContext context;

        protected virtual void Awake() { }

        protected virtual void Start()
        {
            context = FindObjectOfType<ContextView>().context;
            context.AddView(this);
        }

        protected virtual void OnDestroy() => context?.RemoveView(this);
    }

    public class EventMediator
    {
        [Inject] public IEventDispatcher dispatcher { get; set; }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}

namespace strange.extensions.command.impl
{
    public class EventCommand
    {
        [Inject] public IEventDispatcher dispatcher { get; set; }
        [Inject] public IEvent evt { get; set; }

        public virtual void Execute() { }
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;
    }

    public class MVCSContext
    {
        public IEventDispatcher dispatcher = new EventDispatcher();
        private readonly Dictionary<Type, Type> mediatorTypes = new Dictionary<Type, Type>();
        private readonly Dictionary<View, EventMediator> mediators = new Dictionary<View, EventMediator>();

        public MVCSContext()
        {
            mapBindings();
        }

        // the one place where the game binds its views to mediators and its events to commands
        protected virtual void mapBindings() { }
        protected void BindMediator<TView, TMediator>() where TView : View where TMediator : EventMediator => mediatorTypes[typeof(TView)] = typeof(TMediator);

        // a bound event dispatched on the context's dispatcher makes a new command, injects it and runs it
        protected void BindCommand<TCommand>(object eventType) where TCommand : EventCommand, new()
        {
            dispatcher.AddListener(eventType, (IEvent evt) =>
            {
                TCommand command = new TCommand();
                Inject(command, dispatcher, evt, null);
                command.Execute();
            });
        }

        internal void AddView(View view)
        {
            Inject(view, new EventDispatcher(), null, null);
            Type mediatorType;
            if (!mediatorTypes.TryGetValue(view.GetType(), out mediatorType)) return;
            EventMediator mediator = (EventMediator)Activator.CreateInstance(mediatorType);
            Inject(mediator, dispatcher, null, view);
            mediators[view] = mediator;
            mediator.OnRegister();
        }

        internal void RemoveView(View view)
        {
            EventMediator mediator;
            if (mediators.Remove(view, out mediator)) mediator.OnRemove();
        }

        private static void Inject(object target, IEventDispatcher eventDispatcher, IEvent evt, View view)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                // Values here are chosen by property type alone: an IEventDispatcher, an IEvent,
                // and for any other type the view, which is null for commands. StrangeIoC resolves
                // each one through its injection bindings instead.
                if (!property.IsDefined(typeof(InjectAttribute))) continue;
                if (property.PropertyType == typeof(IEventDispatcher)) property.SetValue(target, eventDispatcher);
                else if (property.PropertyType == typeof(IEvent)) property.SetValue(target, evt);
                else property.SetValue(target, view);
            }
        }
    }
}
