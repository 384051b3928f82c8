/*
 * Chooses a combination index from three phase values and three matching target values.
 */
namespace QCompensation
{
  public abstract class Comb
  {
    public abstract int GetBestInd(float Q1, float Q2, float Q3, float pQ1, float pQ2, float pQ3);
  }
}
