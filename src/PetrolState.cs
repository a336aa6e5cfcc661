/*
 * Declares a state type deriving from IDinoAIState that adds no members.
 */
using UnityEngine;

public class PetrolState : IDinoAIState
{
}
