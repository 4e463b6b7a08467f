/*
 * Empty tags, which the control system needs together on one entity.
 */
using Unity.Entities;

public struct ThirdPersonPlayer : IComponentData
{
}

public struct ThirdPersonPlayerInputs : IComponentData
{
}
