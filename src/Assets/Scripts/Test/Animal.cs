/*
 * Shows virtual dispatch and interfaces: Animal.Shout writes whatever string the runtime subclass
 * returns from GetShoutSound, and two subclasses also implement IChange. Test.Main calls Shout
 * through an Animal array, then ChangeThing through an IChange list, then fills an untyped
 * ArrayList.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Test
{
    abstract class Animal
    {
        public void Shout()
        {
            Console.Write(GetShoutSound());
        }

        public abstract string GetShoutSound();
    }

    class Cat : Animal
    {
        public override string GetShoutSound()
        {
            return "喵";
        }
    }

    /// <summary>
    /// Overrides Cat's override, so Shout on a MachineCat writes this class's string, even through
    /// a Cat or Animal reference.
    /// </summary>
    class MachineCat : Cat, IChange
    {
        public override string GetShoutSound()
        {
            return "啊，有老鼠";
        }

        /// <summary>
        /// Explicit implementation: it is callable only through an IChange reference, not on a
        /// MachineCat variable.
        /// </summary>
        string IChange.ChangeThing(string thing)        
        {
            return "四维空间口袋";
        }
    }

    class Dog : Animal
    {
        public override string GetShoutSound()
        {
            return "汪";
        }
    }

    class Monkey : Animal
    {
        public override string GetShoutSound()
        {
            return "吱吱";
        }
    }

    class KingMonkey : Monkey, IChange
    {
        public override string GetShoutSound()
        {
            return "俺老孙来也";
        }

        public string ChangeThing(string thing)
        {
            return "看我七十二变";
        }
    }


    class Test
    {
        public void Main()
        {
            // Console.Write adds no separator, so the loop below prints the three sounds back to
            // back in array order.
            Animal[] animal = new Animal[3];
            animal[0] = new Cat();
            animal[1] = new Monkey();
            animal[2] = new Dog();

            //遍历列表对象
            foreach (Animal i in animal)
                i.Shout();

            //创建新列表
            List<IChange> i_changelist = new List<IChange>();

            //添加值到列表
            i_changelist.Add(new MachineCat());
            i_changelist.Add(new KingMonkey());

            //遍历列表对象
            foreach (var temp in i_changelist)
                temp.ChangeThing(string.Empty);

            System.Collections.ArrayList dynamicAnimals = new System.Collections.ArrayList();
            dynamicAnimals.Add(1);
            dynamicAnimals.Add("asd");
        
        }
    }

}
