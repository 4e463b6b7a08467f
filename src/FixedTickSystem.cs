/*
 * Creates one entity holding the empty Singleton tag when the system is created.
 */
using Unity.Entities;

public partial struct FixedTickSystem : ISystem
{
    public struct Singleton : IComponentData
    {
    }

    public void OnCreate(ref SystemState state)
    {
        state.EntityManager.CreateEntity(typeof(Singleton));
    }
}
