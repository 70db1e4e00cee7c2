/*
 * The energy cell of an EerngyFlower: released when Rima bounces on the flower, it does what an
 * enemy's HuvaEnergy orb does and flies to her with its energy.
 */
public class FlowerCell : HuvaEnergy {
}
