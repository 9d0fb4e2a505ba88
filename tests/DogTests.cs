/*
 * Checks that AnimaFSM returns the dog to IDLE after each one-shot reaction, that SPEAKING on
 * DoggyBehavior plays TALK and then clears itself, and that WALK changes which armature child is
 * active.
 */
using UnityEngine;
using Xunit;

public class DogTests
{
    [Fact]
    public void EachOneLoopReactionReturnsTheDogToIdle()
    {
        Engine.Reset("Scene8");
        Scenes.MainCamera();
        AnimaFSM dog = Scenes.Dog(0f, 0f);
        DoggyBehavior behavior = dog.GetComponent<DoggyBehavior>();
        Engine.Step();

        foreach (AnimaState reaction in new[] { AnimaState.UPSET, AnimaState.CELEBRATE, AnimaState.HAPPY, AnimaState.SHAKEHEAD, AnimaState.ANGRY })
        {
            dog.setAnimaState(reaction);
            // The 0.9 s and 0.2 s runs bracket how long each reaction lasts: it must still show at
            // 0.9 s and be back to IDLE by 1.1 s.
            Engine.Run(0.9f);
            Assert.Equal(reaction, dog.getAnimaState());
            Engine.Run(0.2f);
            Assert.Equal(AnimaState.IDLE, dog.getAnimaState());
            Engine.Step();
        }

        behavior.SetBehaviorState(Behaviorstate.SPEAKING);
        Engine.Step();
        Assert.Equal(AnimaState.TALK, dog.getAnimaState());
        // Speaking also ends within 1.1 s, and it resets the behavior to INTIAL as well as the
        // animation.
        Engine.Run(1.1f);
        Assert.Equal(Behaviorstate.INTIAL, behavior.GetBehaviorState());
        Assert.Equal(AnimaState.IDLE, dog.getAnimaState());

        // Only walking shows the walking armature.
        dog.setAnimaState(AnimaState.WALK);
        Engine.Step();
        Assert.False(dog.transform.Find("frontDoggy").gameObject.activeSelf);
        Assert.True(dog.transform.Find("walkingDoggy").gameObject.activeSelf);
    }
}
