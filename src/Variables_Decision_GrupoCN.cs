/*
 * Holds one group's decisions: AR motor and new VFD as 0/1 flags, plus reactive compensation. The
 * flag setters ignore values other than 0 and 1. A VFD is accepted only when VFDposible is 1, and
 * an accepted VFD forces compensation to 0.
 */
namespace Caja_negra
{
	public class Variables_Decision_GrupoCN
	{
		public Variables_Decision_GrupoCN()
		{
			
		}
		public void inicializar()
		{
			motor_AR=0;
			nuevo_VFD=0;
			reactiva=0;
		}
		/// <summary>
		/// This constructor stores its arguments without those checks.
		/// </summary>
		public Variables_Decision_GrupoCN(int motor,int VFD, double r_compensar)
		{
			motor_AR=motor;
			nuevo_VFD=VFD;
			reactiva = r_compensar;
		}
		public void setVFD(int instalar)
		{
			if ((instalar == 0)||(instalar == 1))
			{
				if (VFDposible == 1)
					nuevo_VFD = instalar;
				else
					nuevo_VFD = 0;
				if (nuevo_VFD == 1)
					reactiva = 0;
			}
		}
		public void setAR(int instalar)
		{
			if ((instalar == 0)||(instalar == 1))
			{
				motor_AR = instalar;
			}
		}
		public void setReactiva(double q)
		{
			if (nuevo_VFD == 1)
				reactiva=0;
			else
				reactiva=q;
		}
		public int getVFD()
		{
			return nuevo_VFD;
		}
		public int getAR()
		{
			return motor_AR;
		}
		public double getReactiva()
		{
			return reactiva;
		}
		public void setVFDposible(int se_puede)
		{
			if (se_puede == 0 || se_puede == 1)
				VFDposible = se_puede;
		}
		public int getVFDposible()
		{
			return VFDposible;
		}
		private int motor_AR = 0;
		private int nuevo_VFD = 0;
		private double reactiva = 0;
		private int VFDposible=0;
		
	}
}
