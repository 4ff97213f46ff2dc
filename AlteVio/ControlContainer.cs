/*
 * Provides an IContainer whose component collection starts empty and is set to null by Dispose.
 * NotifyIconHelper hands an instance to its NotifyIcon constructor.
 */
using System.ComponentModel;

namespace AlteVio
{
    class ControlContainer :  IContainer
    {
        private ComponentCollection _components;

        public ControlContainer()
        {
            _components = new ComponentCollection(new IComponent[]{});
        }
        public void Add(IComponent component)
        { }

        public void Add(IComponent component, string Name)
        { }


        public void Remove(IComponent component)
        { }
        
        public ComponentCollection Components
        {
            get { return _components; }
        }

        public void Dispose()
        {
            // After Dispose, Components returns null, so callers must not read it once the
            // container is disposed.
            _components = null;
        }
    }
}
