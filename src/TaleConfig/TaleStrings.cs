/*
 * Supplies the display text for one interactive story app in several languages: instruction
 * paragraphs, credit rows, a long letter to parents, positional interface labels and three short
 * share messages per language. The per-language arrays are private. They are gathered into five
 * public jagged tables of eleven slots each, where a slot number picks a language's arrays and
 * unfilled slots hold null. The five protected overrides at the end hand these tables back
 * unchanged to the Strings base class they extend. All data is static readonly and built by field
 * initializers that run in written order, so each table must stay below the arrays and strings it
 * gathers.
 */
using System;
using UnityEngine;

namespace TaleConfig
{
	/// <summary>
	/// Derives from Strings and adds no instance state. Every field is static readonly, so all
	/// instances read the same arrays and creating another instance builds nothing new. The only
	/// behaviour is the five overrides at the bottom. NEWLINE, used throughout the arrays, is not
	/// declared in this class and is reached through the base class. Each array stores whatever
	/// string NEWLINE holds when these initializers run, so that value is fixed into every array
	/// once, at type initialization, and later changes to it would not reach them.
	/// </summary>
	public class TaleStrings : Strings
	{
		/// <summary>
		/// Spanish instructions text, placed by the instructions table at slots 1, 6 and 10. It has
		/// 21 elements: nine paragraphs, each followed by a standalone NEWLINE element, then a bold
		/// heading and two bullet lines with no NEWLINE between them. The bullets are indented by a
		/// tab and a bullet character written inside the string itself. Words wrapped in &lt;b&gt;
		/// and &lt;/b&gt; are Unity rich-text bold markup, so a text component showing this array
		/// needs rich text enabled or the tags appear literally on screen.
		/// </summary>
		private static readonly string[] HOW_IT_WORKS_ES = { 
			"Los cuentos de <b>Bright & Grow</b> son mucho más que un cuento, con los que puedes interactuar, jugar e incluso personalizar.",
			NEWLINE,
			"En cada lámina de nuestros cuentos, los niños se enfrentan a retos que refuerzan sus inteligencias múltiples. Además deberán encontrar las sorpresas que están escondidas en cada lámina.",
			NEWLINE,
			"Las aplicaciones de <b>Bright & grow</b> también incluyen juegos interactivos construidos alrededor de los personajes y la historia de los cuentos. A continuación os detallamos las diversas posibilidades de los cuentos interactivos de <b>Bright & grow</b>.",
			NEWLINE,
			"<b>Buscar las animaciones:</b> Las animaciones son respuestas sencillas a acciones de tu hij@. Por ejemplo, si pinchas en un gato, éste puede ser que se mueva y maúlle. Anima a tu hij@ a que las vaya buscando.",
			NEWLINE,
			"<b>Superar múltiples retos:</b> se activan al pulsar en el avatar que aparece arriba a la derecha de cada lámina al terminar la locución. Dependiendo del nivel que hayas seleccionado en la pantalla de menú de settings, el reto será básico o avanzado.",
			NEWLINE,
			"Ambos niveles buscan adaptarse al nivel de desarrollo de los niños dentro del rango de edad al que vaya dirigido el cuento (Baby Smile o Kids Smile). Si el niño supera un reto, se sumará un punto al contador de la foca que aparece arriba a la izquierda. Hay 10 retos por historia y por nivel de dificultad, completando los dos finales.",
			NEWLINE,
			"<b>Encontrar las sorpresas:</b> están escondidas en determinados objetos y requieren explorar las láminas. Si las encuentras, se sumará un punto al contador de sorpresas, que aparece arriba a la izquierda. Hay 10 sorpresas por historia, una en cada lámina.",
			NEWLINE,
			"<b>Decidir el final:</b> al final de cada cuento, se presentarán dos opciones al niño para que decida qué final quiere. Todos los finales son positivos, aunque algunos de ellos pueden llevar a un final más feliz o sorprendente",
			NEWLINE,
			"<b>Sonreír con nuestros juegos interactivos:</b> además de leer, tus hijos podrán potenciar su memoria asociativa y concentración con el juego de Parejas and Learn.",
			NEWLINE,
			"<b>Personalizar las aplicaciones:</b>",
			"\t• Creando tu propio avatar a través de la función de personaliza tu personaje que encontrarás en el menú. Con esta función, podrás formar parte del cuento poniendo una foto vuestra para que seas el protagonista de la historia.",
			"\t• Grabando la locución través de la función de graba tu voz para personalizar el cuento. Así, podrás escuchar el cuento con la voz del niño, o la de Papá cuando este de viaje, o la de la abuela que vive en otra ciudad."
		};

		/// <summary>
		/// English instructions text for slot 0, laid out like the Spanish array: 21 elements, nine
		/// paragraphs alternating with NEWLINE, then the heading and two tab-indented bullets.
		/// Because the element count and order match across languages, code that walks one array by
		/// position meets the same structure in every language. Only the wording differs, along
		/// with where the challenge description is split between the fifth and sixth paragraphs.
		/// For example, element 18 is the personalisation heading in all three versions, and
		/// elements 19 and 20 are its bullets.
		/// </summary>
		private static readonly string[] HOW_IT_WORKS_EN = { 
			"Bright & Grow interactive stories are more than just a story. You can interact with them, play with them and even customize them!",
			NEWLINE,
			"In each page from our stories, children find challenges that they have to face that reinforce their multiple intelligences. And there's surprises hidden on every slide. ",
			NEWLINE,
			"Bright & grow's apps also include interactive games built around the characters and the plot of stories. Hereby, we describe the various possibilities of the interactive tales from <b>Bright & grow</b>.",
			NEWLINE,
			"<b>Find the animations:</b> These are simple answers to your kid's actions. For example, if your child clicks on a cat, this could move and meow. Encourage your child to find them!",
			NEWLINE,
			"<b>Pass the numerous challenges:</b> these activate when you click on the avatar that is in the top right corner of every screen after the voiceover. Depending on the level you choose in the settings menu, the challenge can be basic or advanced. Both levels adapt to the children's development level within the story's age range (Baby Smile or Kids Smile).",
			NEWLINE,
			"If the child succeeds at the challenge, you will see one point being added to the seal's scoreboard on the top left corner. There are 10 challenges per story and also per levels of difficulty, to complete the two different endings to the story.",
			NEWLINE,
			"<b>Find the surprises:</b> They're hidden in objects and encourage you to explore the slides. For every surprise you find, you get a point on the surprise ticker, up on the left hand side. There are 10 surprises per story, one per slide.",
			NEWLINE,
			"<b>Choose an ending:</b> at the end of each story, the children will be given two options to decide which one they choose. Every ending is positive, although some of them can lead to a more surprising or happier ending.",
			NEWLINE,
			"<b>Smile with our interactive games:</b> Besides reading, your children will improve their associative memory and their concentration with the Pairs and Learn game.",
			NEWLINE,
			"<b>Personalize the apps:</b>",
			"\t• Create your own avatar with the set your avatar function in the menu. With this function, you will be able to select a picture of yourself so you can be the protagonist of the story.",
			"\t• Record the voiceover of the story with your own voice using your personal voice recording of the story function. You will be able to listen to the story with the child's voice, or daddy's voice if he is travelling, or with grandma's if she happens to live in another city."
		};

		/// <summary>
		/// French instructions text for slot 5, with the same 21-element shape as the English and
		/// Spanish versions. Its strings use typographic characters such as the spacing acute
		/// accent used as an apostrophe, the curly apostrophe and accented letters. The font
		/// assigned to the text component must include those glyphs, because a character missing
		/// from the font cannot be drawn as written. The bold markup follows the same Unity
		/// rich-text rules as the other languages, so every &lt;b&gt; opened in an element is
		/// closed within that same element.
		/// </summary>
		private static readonly string[] HOW_IT_WORKS_FR = { 
			"Les contes de <b>Bright & Grow</b> sont bien plus que des contes que l'on peut personnaliser et avec lesquels on peut même interagir et s'amuser.",
			NEWLINE,
			"Dans chaque lamina, les enfants affrontent des défis qui renforcent leurs intelligences multiples. En plus, ils devront trouver les surprises cachées dans chaque dessin.",
			NEWLINE,
			"Les applications de Bright & Grow incluent aussi des jeux interactifs contruits autour des personnages. Ensuite nous vous montrons les diverses possibilités des contes interactifs de <b>Bright & Grow.</b>",
			NEWLINE,
			"<b>Chercher les animations:</b> des réponses faciles à des actions de votre fils/fille. Par exemple, si votre fils clique sur un chat, celui-ci pourra bouger ou miauler. Encourage ton enfant à les chercher.",
			NEWLINE,
			"<b>Surmonter de nombreux défis:</b> ils s´activent en appuyant sur l´avatar qui apparaît dans chaque lamina en haut à droite quand la locution est finie. En fonction du niveau que vous avez sélectionné dans le menu de settings, le défi sera simple ou avancé.",
			NEWLINE,
			"Ces deux niveaux ont pour but de s'adapter au niveau de vos enfants selon la tranche d'âge définie pour le conte (Baby Smile ou Kids Smile). Si l´enfant surmonte le défi, un point sera ajouté dans le tableau d´affichage phoque qui se trouve en haut à gauche. Il y a 10 défis par histoire et par niveau de difficulté, en complétant les deux finales.",
			NEWLINE,
			"<b>Trouver les surprises:</b> elles sont cachées dans certains objets. Pour cela, vous aurez besoin d’étudier attentivement les dessins. Si vous les trouvez, vous gagnerez un point sur le compteur des surprises, qui apparaît en haut a gauche. Vous trouverez au total 10 surprises par histoire, une dans chaque dessin.",
			NEWLINE,
			"<b>Décider la fin de l´histoire:</b> à la fin de chaque conte, deux options seront présentées à l´enfant pour qu´il puisse décider quelle fin préfère-t-il. Toutes les fins d´histoire sont positives bien que quelques-unes peuvent entraîner une fin plus heureuse ou surprenante.",
			NEWLINE,
			"<b>Sourire avec nos contes interactifs:</b> en plus de la lecture, vos enfants pourront renforcer leur mémoire associative et leur concentration grâce au jeu  Pairs & Learn.",
			NEWLINE,
			"<b>Personnaliser les applications:</b>",
			"\t• En créant ton propre avatar à travers la fonction set your avatar que tu trouveras dans le menu. Avec cette fonction, tu pourras faire partie de l´histoire en introduisant une de tes photos pour que tu sois le personnage principal de l´histoire.",
			"\t• En enregistrant la locution à travers la fonction enregistre ta voix pour personnaliser le conte your personal voice recording of the story. De cette façon, vous pourrez écouter l´histoire avec la voix de l´enfant ou du papa s´il n´est pas à la maison, ou bien de la grand-mère qui habite dans une autre ville."
		};

		/// <summary>
		/// Holds the same 21 strings as HOW_IT_WORKS_ES, in the same order and with the same
		/// NEWLINE placement. It is a separate array, not a second reference to the Spanish one, so
		/// changing a string in either array leaves the other unchanged. A reference comparison of
		/// the two reports different objects even though every element is equal. The
		/// element-by-element equality holds only as long as both arrays are edited together.
		/// </summary>
		private static readonly string[] HOW_IT_WORKS_LT = { 
			"Los cuentos de <b>Bright & Grow</b> son mucho más que un cuento, con los que puedes interactuar, jugar e incluso personalizar.",
			NEWLINE,
			"En cada lámina de nuestros cuentos, los niños se enfrentan a retos que refuerzan sus inteligencias múltiples. Además deberán encontrar las sorpresas que están escondidas en cada lámina.",
			NEWLINE,
			"Las aplicaciones de <b>Bright & grow</b> también incluyen juegos interactivos construidos alrededor de los personajes y la historia de los cuentos. A continuación os detallamos las diversas posibilidades de los cuentos interactivos de <b>Bright & grow</b>.",
			NEWLINE,
			"<b>Buscar las animaciones:</b> Las animaciones son respuestas sencillas a acciones de tu hij@. Por ejemplo, si pinchas en un gato, éste puede ser que se mueva y maúlle. Anima a tu hij@ a que las vaya buscando.",
			NEWLINE,
			"<b>Superar múltiples retos:</b> se activan al pulsar en el avatar que aparece arriba a la derecha de cada lámina al terminar la locución. Dependiendo del nivel que hayas seleccionado en la pantalla de menú de settings, el reto será básico o avanzado.",
			NEWLINE,
			"Ambos niveles buscan adaptarse al nivel de desarrollo de los niños dentro del rango de edad al que vaya dirigido el cuento (Baby Smile o Kids Smile). Si el niño supera un reto, se sumará un punto al contador de la foca que aparece arriba a la izquierda. Hay 10 retos por historia y por nivel de dificultad, completando los dos finales.",
			NEWLINE,
			"<b>Encontrar las sorpresas:</b> están escondidas en determinados objetos y requieren explorar las láminas. Si las encuentras, se sumará un punto al contador de sorpresas, que aparece arriba a la izquierda. Hay 10 sorpresas por historia, una en cada lámina.",
			NEWLINE,
			"<b>Decidir el final:</b> al final de cada cuento, se presentarán dos opciones al niño para que decida qué final quiere. Todos los finales son positivos, aunque algunos de ellos pueden llevar a un final más feliz o sorprendente",
			NEWLINE,
			"<b>Sonreír con nuestros juegos interactivos:</b> además de leer, tus hijos podrán potenciar su memoria asociativa y concentración con el juego de Parejas and Learn.",
			NEWLINE,
			"<b>Personalizar las aplicaciones:</b>",
			"\t• Creando tu propio avatar a través de la función de personaliza tu personaje que encontrarás en el menú. Con esta función, podrás formar parte del cuento poniendo una foto vuestra para que seas el protagonista de la historia.",
			"\t• Grabando la locución través de la función de graba tu voz para personalizar el cuento. Así, podrás escuchar el cuento con la voz del niño, o la de Papá cuando este de viaje, o la de la abuela que vive en otra ciudad."
		};

		/// <summary>
		/// Spanish credit rows. Each role is a bold label ending in a colon, then a name, then a
		/// run of NEWLINE elements that sets the vertical gap before the next role. Most runs are
		/// seven long, but there are eight after the second role, nine after the first developer
		/// name and eight after the final name. That final name has no label of its own, so it sits
		/// under the developers heading. The array totals 75 elements: 15 labels and names plus 60
		/// NEWLINE entries, the same count as the English and French credit arrays.
		/// </summary>
		private static readonly string[] CREDITS_ES = {
			"<b>Director</b>:", "Daniel Vega", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Producción</b>:", "Laura Molina", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Directora del Departamento Psicopedagógico</b>:", "Carmen Ruiz", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Psicopedagoga</b>:", "Sofía Navarro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Diseñador Gráfico</b>:", "Tomás Prieto", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Jefe de Desarrollo</b>:", "Javier Castro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Desarrolladores</b>:", "Lucía Romero", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"Pablo Serrano", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE };

		/// <summary>
		/// English credit rows, used at slot 0, with the same 75-element shape and the same NEWLINE
		/// runs as the Spanish array. Each role and name therefore land at the same element
		/// positions in every language, for example the second role label at index 9 and its name
		/// at index 10. The third and fourth roles carry the identical label string, so this screen
		/// shows that heading twice in a row, each time above a different name. The Spanish array
		/// uses two different titles at those positions.
		/// </summary>
		private static readonly string[] CREDITS_EN = {
			"<b>Direction</b>:", "Daniel Vega", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Production</b>:", "Laura Molina", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Children’s educational psychologist</b>:", "Carmen Ruiz", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Children’s educational psychologist</b>:", "Sofía Navarro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Graphic Designer</b>:", "Tomás Prieto", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, 
			"<b>Lead Developer</b>:", "Javier Castro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, 
			"<b>Developers</b>:", "Lucía Romero", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"Pablo Serrano", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE };

		/// <summary>
		/// Credits for slot 5. Every element equals the one at the same position in CREDITS_EN,
		/// including the role labels, so the French slot shows the same English headings and the
		/// same spacing. Only the array instance differs, so an edit made to one of these two
		/// arrays does not appear in the other. The 75-element shape and NEWLINE runs are the same
		/// as in the other two credit arrays.
		/// </summary>
		private static readonly string[] CREDITS_FR = {
			"<b>Direction</b>:", "Daniel Vega", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Production</b>:", "Laura Molina", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Children’s educational psychologist</b>:", "Carmen Ruiz", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Children’s educational psychologist</b>:", "Sofía Navarro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"<b>Graphic Designer</b>:", "Tomás Prieto", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, 
			"<b>Lead Developer</b>:", "Javier Castro", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, 
			"<b>Developers</b>:", "Lucía Romero", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE,
			"Pablo Serrano", NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE, NEWLINE };

		/// <summary>
		/// Spanish letter to parents, for slots 1, 6 and 10. Paragraph gaps come from standalone
		/// NEWLINE elements: one between paragraphs and two before each new section. Line breaks
		/// inside a bullet come from \n inside the string. Continuation lines are padded with
		/// leading spaces to sit under the text after the bullet, so the alignment depends on the
		/// widths of the space and bullet glyphs in the font used. The structure runs: greeting,
		/// introduction, a three-item philosophy list, numbered parts one to three with nested dash
		/// items, then a closing and signature.
		/// </summary>
		private static readonly string[] FOR_PARENTS_ES = {
			"Queridos padres:",
			NEWLINE,
			"Desde <b>Bright and Grow</b>, queremos agradeceros\nla confianza depositada en nuestras aplicaciones\ninteractivas y permitirnos formar parte de la educación de vuestros niños. Ayudaros a que los más pequeños sonrían a la vez que aprenden es nuestro primer objetivo y la razón de ser de nuestro proyecto. Para simbolizar este objetivo, hemos elegido como nuestro \"representante\" a nuestra familia de focas sonrientes, animales divertidos y juguetones que nos acompañan en todas nuestras apps.",
			NEWLINE,
			"En esta sección nos gustaría compartir con vosotros, nuestra filosofía, método educativo y posibilidades y modo de funcionamiento de nuestras apps.",
			NEWLINE,
			NEWLINE,
			"<b>La Filosofía y el método educativo de Bright & Grow</b>",
			NEWLINE,
			"Nuestra filosofía y método educativo se basa en tres pilares:",
			NEWLINE,
			"     • La posibilidad de aprender y sonreír a la vez.",
			NEWLINE,
			"     • Las nuevas tecnologías, y específicamente los\n       dispositivos móviles y las pizarras digitales,\n       abren un mundo de posibilidades, para el\n       refuerzo de la enseñanza de nuestros niños, que\n       debe ser aprovechado al máximo.",
			NEWLINE,
			"     • Los niños son protagonistas de su propio\n       aprendizaje.",
			NEWLINE,
			NEWLINE,
			"Nos apoyamos en dos activos fundamentales en el desarrollo de los más pequeños, <b>los cuentos y los juegos</b>, fuente de aprendizaje, potenciadores de la creatividad, la imaginación y los valores. Los cuentos son mundos imaginarios donde los niños experimentan en primera persona emociones y sensaciones.",
			NEWLINE,
			NEWLINE,
			"Además, con Bright & Grow vuestros hijos dan un uso adecuado de los dispositivos móviles y de las pizarras digitales ya que nuestras apps interactivas les ofrecen aprendizajes adecuados a su edad y les transmiten\nvalores que consideramos fundamentales, diferenciándonos\nde otras apps donde el niño tiene posibilidades limitadas de interacción y/o aprendizaje.",
			NEWLINE,
			NEWLINE,
			"<b>¿Cómo se traduce nuestro método educativo en nuestras aplicaciones?</b>",
			NEWLINE,
			"1. Nuestras apps convierten a los niños en protagonistas,\nles permiten crear su propia historia, adaptándose en todo momento a las necesidades educativas de cada niño. En concreto, la adaptabilidad de las apps permite al niño, padre o educador elegir: ",
			NEWLINE,
			"     • El <b>idioma</b> en el que leer el cuento.",
			NEWLINE,
			"     • El <b>nivel del reto (básico o avanzado).</b> Hemos         diseñado retos divertidos y originales\n        que se adaptan al nivel de desarrollo de los         niños. Pensados para que TODOS los niños aprendan         sonriendo.",
			NEWLINE,
			"     • El <b>personaje avatar</b> que quieres que te acompañe\n       en el cuento, pudiendo incluso hacer que sea\n       el propio niño, padre o educador (tomando una\n       foto suya).",
			NEWLINE,
			"     • El <b>modo de lectura del cuento</b> (con audio de\n       acompañamiento, para practicar la comprensión\n       lectora en su lengua o en otros idiomas, o sin\n       audio de acompañamiento, para practicar la\n       lectura en voz alta).",
			NEWLINE,
			"     • <b>Activar el audio en modo estándar o \"graba tu\n       propia voz\"</b> con el que puedes grabar y reemplazar\n       la voz de todos y cada uno de los personajes\n       del cuento por la de tú quien quieras.",
			NEWLINE,
			"     • <b>Activar o desactivar los \"retos\" y animaciones</b>,\n       para que juegue y lea el cuento al mismo tiempo\n       o para fomentar la concentración en la lectura.",
			NEWLINE,
			"     • <b>Activar o desactivar la música de acompañamiento</b>,       para aislar la locución del cuento y fomentar        la comprensión lectora.",
			NEWLINE,
			NEWLINE,
			"2. Nuestros cuentos son interactivos, multilenguaje y fomentan el aprendizaje activo de valores e inteligencias múltiples.",
			NEWLINE,
			"     • Cada una de las páginas del cuento <b>permiten\n       interactuar al niño, padre o educador de\n       las siguientes maneras:</b>",
			NEWLINE,
			"          - <b>Leyendo la historia como un cuento\n            tradicional</b> y moviéndote de una lámina a\n            otra mediante las flechas de transición.",
			NEWLINE,
			"          - <b>Descubriendo divertidas animaciones</b>\n            que se activan al tocar determinados objetos\n            o personajes y que hacen sonreír y\n            aprender al niño.",
			NEWLINE,
			"          - <b>Jugando y aprendiendo con nuestros \"retos\"</b>\n            que fomentan el desarrollo de inteligencias\n            múltiples. Cada reto está diseñado para\n            desarrollar una o varias inteligencias:\n            lingüística-verbal, lógica-matemática,\n            intrapersonal, etc. En cada página del cuento\n            hay un reto que se activa en el botón que\n            hay en la parte superior derecha. Al accionarlo\n            el niño recibe unas instrucciones y la\n            posibilidad de superar el reto. En caso\n            de que lo supere, se añadirá un punto al\n            marcador de retos (que hay en la parte superior\n            izquierda). Si el niño no consigue superarlo\n            puede activarlo tantas veces como necesite\n            para superarlo.",
			NEWLINE,
			"          - <b>Encontrando sorpresas que están escondidas</b>\n            en cada una de las páginas. Cada página\n            esconde una sorpresa, cuyo icono es un regalo,\n            que invitará al niño a explorar por toda\n            la lámina hasta encontrarla.\n            Cuando el niño la encuentra (tocándola\n            con su dedo) añade un punto al contador\n            de sorpresas que hay en la parte superior\n            izquierda.",
			NEWLINE,
			"          - <b>Eligiendo entre los finales</b> que se presentan\n            al niño para concluir el cuento. De esta\n            forma, el niño es parte activa de la historia\n            y la diversión no acaba nunca.",
			NEWLINE,
			"     • Además, todos los <b>cuentos encierran una moraleja\n       cargada de valores</b>. Nuestro objetivo no es el\n       mero desarrollo intelectual del niño sino también\n       su desarrollo socio–moral y afectivo. En nuestras\n       historias están siempre presentes diferentes\n       valores como el respeto a los demás, la alegría,\n       la superación o la solidaridad, valores\n       fundamentales que los niños interiorizan leyendo\n       nuestras historias y que les acompañarán en su\n       futuro como adultos.",
			NEWLINE,
			NEWLINE,
			"3. Nuestros juegos son otra herramienta de aprendizaje más a través de la cual los niños aprenden experimentando las cosas del mundo que les rodea. Estos divertidos juegos están diseñados para reforzar de forma activa la creatividad y otras áreas de desarrollo clave.",
			NEWLINE,
			"     • Esta app cuenta con un juego gratuito: ",
			NEWLINE,
			"      - <b>Parejas & Learn</b>,  donde jugarán a memorizar\n         y conectar personajes y objetos de forma  \n         inteligente y divertida.",
			NEWLINE,
			"     • Para <b>acceder a los juegos</b>, puedes hacerlo <b>pinchando\n       el botón de Parejas and Learn</b> en el menú general        del juego o a través del menú lateral que se        encuentra en la derecha en cada página del cuento.",
			NEWLINE,
			NEWLINE,
			"Queridos padres y educadores: esperamos de corazón que vuestros niños sonrían y aprendan con nuestras aplicaciones. Este es nuestro primer deseo y objetivo. A nosotros también nos encantaría seguir aprendiendo y mejorando con vosotros, y para ello os dejamos nuestro contacto <b>info@brightandgrow.example</b> para que nos hagáis llegar todas vuestras opiniones, sugerencias de mejora o dudas que os pudieran surgir a vosotros o vuestros pequeños usando nuestras apps. ",
			NEWLINE,
			"Cordialmente,",
			NEWLINE,
			"El Equipo de Bright and Grow Studios"
		};

		/// <summary>
		/// English letter for slot 0. Unlike the Spanish version, it has no NEWLINE between the
		/// greeting and the first paragraph, so those two elements sit on consecutive lines. It
		/// also has one NEWLINE, not two, before part 2. Part 1 has eight bullets instead of seven
		/// because of the added age-range item, so element positions after that bullet no longer
		/// line up with the Spanish array. Nothing in this class relies on the letters having equal
		/// lengths; each language's array is read on its own.
		/// </summary>
		private static readonly string[] FOR_PARENTS_EN = {
			"Dear smiling parents and teachers,",
			"At <b>Bright and Grow</b>, we'd like to thank you for trusting in our interactive applications and inviting us to be part of your children's education. Helping to get kids to smile and learn at the same time is our top priority and our project's calling card. As a symbol of this goal, we chose smiling seals for our family's \"representative\", fun and playful animals that accompany us in all of our apps.",
			NEWLINE,
			"In this section we'd like to share our philosophy, our educational method, the full range  of possibilities that our apps offer and how they work.",
			NEWLINE,
			NEWLINE,
			"<b>Bright & Grow's philosophy and educational model</b>",
			NEWLINE,
			"Our philosophy and educational model is based on three pillars:",
			NEWLINE,
			"     • The possibility of learning and smiling at the\n       same time.",
			NEWLINE,
			"     • New technologies and especially mobile devices\n       and digital blackboards open up a world of\n       possibilities to reinforce our children's education\n       and we believe all of their promise should be\n       made good.",
			NEWLINE,
			"     • Children are the protagonists of their own\n       education.",
			NEWLINE,
			NEWLINE,
			"We use two main assets in children's development, <b>stories and games</b>. They are both a source of learning, drivers of creativity, the imagination and values. Stories are imaginary worlds where children experience emotions and sensations first hand.",
			NEWLINE,
			NEWLINE,
			"With Bright & Grow your children will learn how to use mobile devices and digital blackboards since our interactive apps offer age-calibrated lessons and transmit values we feel are fundamental, differentiating us from other apps which only allow limited space for the child to interact and/or learn.",
			NEWLINE,
			NEWLINE,
			"<b>How does our educational model translate into our apps?</b>",
			NEWLINE,
			"1. Our apps turn the kids into the main characters, allowing them to create their own story, adapting it continually to each child's educational needs. The apps' adaptability allows the child, parent or teacher to choose:",
			NEWLINE,
			"     • The <b>language</b> the story is read in.",
			NEWLINE,
			"     • <b>Challenge level (basic or advanced).</b> We've designed        fun and original challenges that adapt to children's        development level. Designed so that ALL children        can learn with a smile.",
			NEWLINE,
			"     • The child's <b>age range</b>. Based on their age, we've\n       designed exciting and original challenges (like\n       ordering from biggest to smallest or doing basic\n       arithmetic).",
			NEWLINE,
			"     • The <b>avatar character</b> you want to accompany you\n       through the story with the option of being the\n       child him or herself, a parent or the teacher\n       (by taking their picture).",
			NEWLINE,
			"     • The <b>way the story is read</b> (with accompanying\n       audio to practice reading in the child's own\n       language or in other languages, or without\n       accompanying audio to practice reading aloud).",
			NEWLINE,
			"     • <b>Activating audio in standard mode or \"record\n       your voice\"</b> to record and replace every character's\n       voice in the story with the one you want.",
			NEWLINE,
			"     • <b>Activating or deactivating the \"challenges\" and\n       animations</b> to play and read the story at the\n       same time or to encourage giving reading your\n       full attention.",
			NEWLINE,
			"     • <b>Activating or deactivating accompanying music</b>\n       to isolate the story's voice-over and encourage\n       reading comprehension.",
			NEWLINE,
			"2.Our stories are interactive, offered in several languages and encourage active learning of values and multiple intelligences.",
			NEWLINE,
			"     • Each one of the story's pages <b>allows the child,\n       their parent or their teacher to interact in\n       the following ways:</b>",
			NEWLINE,
			"          - <b>Reading the story in the usual way</b> going\n            from one slide to the next using transition\n            arrows",
			NEWLINE,
			"          - <b>Discovering fun animations</b> activated by\n            touching certain objects or characters that\n            will make the child smile and learn.",
			NEWLINE,
			"          - <b>Playing and learning with our \"challenges\"</b>\n            that encourage the development of multiple\n            intelligences. Each challenge is designed\n            to develop one or more intelligences:\n            verbal-linguistic, logical-mathematics,\n            intrapersonal, etc. On each of the story's\n            pages there's a challenge you can activate\n            using the button in the upper right-hand\n            side. After clicking on it, the child will\n            receive instructions and the possibility\n            of overcoming a challenge. If he or she\n            overcomes the challenge, a point is added\n            to the challenge ticker (in the upper left-hand\n            side). There's no limit to the times the\n            child can try to overcome the challenge.",
			NEWLINE,
			"          - <b>Finding surprises that are hidden</b> on each             of the pages. Each page hides a surprise             with a gift as its icon, that will invite             the child to explore slide until he or she             finds it.",
			NEWLINE,
			"          - <b>Choosing an ending</b> as the story comes to\n            a close. This makes the child an active\n            participant in the story and the fun never\n            ends.",
			NEWLINE,
			"     • All of the <b>stories have a moral filled with\n       values</b>. Our goal isn't just the child's intellectual\n       development, it's also their social, moral and\n       relational development. There are always different\n       values in our stories like respect for others,\n       happiness, overcoming challenges and working\n       with others, fundamental values that the children\n       internalize by reading our stores and that they\n       will take with them on their journey to adulthood.",
			NEWLINE,
			NEWLINE,
			"3. Our games are another learning tool for kids to learn experiencing things from the world around them. These fun games are designed to actively reinforce creativity and other key development areas.",
			NEWLINE,
			"     • This app has a free game:",
			NEWLINE,
			"          - <b>Pairs & Learn</b>, where they can have fun\n            playing memorizing and connecting characters\n            and objects intelligently.",
			NEWLINE,
			"     <b>To play the game, click the Pairs & Learn button</b>       in the story's general menu or in the lateral       menu on the right hand side of each story.",
			NEWLINE,
			NEWLINE,
			"Dear parents and teachers, we sincerely hope that your children smile and learn with our apps. That is our top priority and goal. We'd also love to keep learning and improving with you, so please don't hesitate to write to us at <b>info@brightandgrow.example</b> with any comments, suggestions, or concerns you may have.",
			NEWLINE,
			"Sincerely,",
			NEWLINE,
			"The Bright and Grow Studios Team"
		};

		/// <summary>
		/// French letter for slot 5. Like the English one, it runs the greeting straight into the
		/// first paragraph. Like the Spanish one, it has two NEWLINE elements before part 2 and
		/// seven bullets in part 1. It uses guillemets and curly quotes inside its strings. These
		/// are ordinary characters in a C# literal, unlike the straight double quotes in the other
		/// letters, which must be escaped as \" to stay inside the string. The font shown must
		/// carry these glyphs as well as the accented letters.
		/// </summary>
		private static readonly string[] FOR_PARENTS_FR = {
			"Chers parents et enseignants souriants,",
			"A <b>Bright and Grow</b>, nous souhaitions vous remercier de la confiance que vous  accordez à nos applications interactives et de nous permettre de faire partie de l'éducation de vos enfants. Notre premier objectif, et la raison d'être de notre projet, est de vous aider à ce que les plus petits puissent apprendre tout en s'amusant. Pour donner vie à cet objectif, nous avons choisi comme « représentant » une famille de phoques, souriante, des animaux drôles et joueurs qui nous accompagnent dans toutes nos apps.",
			NEWLINE,
			"Dans cette rubrique, nous aimerions partager avec vous notre philosophie, notre méthode éducative et le mode de fonctionnement de nos applications.",
			NEWLINE,
			NEWLINE,
			"<b>La Philosophie et la méthode éducative de Bright & Grow</b>",
			NEWLINE,
			"Notre philosophie et notre méthode éducative reposent sur trois piliers:",
			NEWLINE,
			"     • La possibilité d'apprendre et de sourire en même\n       temps.",
			NEWLINE,
			"     • Les nouvelles technologies, et spécialement les\n       dispositifs pour téléphones portables et tableaux\n       numériques interactifs, nous ouvrent les portes\n       d'un monde de possibles dont nous devons profiter\n       au maximum afin de renforcer l'éducation de nos\n       enfants.",
			NEWLINE,
			"     • Les enfants sont les acteurs de leur propre\n       apprentissage.",
			NEWLINE,
			NEWLINE,
			"Pour cela, nous nous appuyons sur deux activités fondamentales dans le développement des plus petits, <b>les contes et les jeux</b>, deux sources d'apprentissage pour stimuler la créativité, l'imagination et le partage de valeurs. Les contes sont des mondes imaginaires où les enfants expérimentent à la première personne des émotions et des sensations.",
			NEWLINE,
			NEWLINE,
			"De plus, avec Bright & Grow vos enfants utilisent de façon appropriée les dispositifs pour téléphones portables et tableaux numériques interactifs car nos apps leurs offrent des apprentissages adaptés à leur âge et leurs transmettent des valeurs que nous considérons comme \nfondamentales contrairement à d'autres apps où l'enfant rencontre de nombreuses limitations au niveau de l'interactivité et/ou de l'apprentissage.",
			NEWLINE,
			NEWLINE,
			"<b>Comment se traduit notre méthode éducative dans nos applications?</b>",
			NEWLINE,
			"1. Nos apps donnent aux enfants le rôle principal du récit, elles leurs permettent de créer leur propre histoire en s'adaptant à tout moment aux besoins éducatifs de chacun. Concrètement, l'adaptabilité des apps permet à l'enfant, aux parents ou enseignants de choisir: ",
			NEWLINE,
			"     • La <b>langue</b> de lecture du conte.",
			NEWLINE,
			"     • Le <b>niveau du défi (simple ou avance).</b> Nous avons         créé des défis ludiques et originaux qui s'adaptent         au niveau de vos enfants. Ils ont été conçu         pour que TOUS les enfants apprennent en s'amusant         et en souriant.",
			NEWLINE,
			"     • Le <b>personnage avatar</b>, qui accompagne l'enfant\n       tout au long du conte, peut être l'enfant même,\n       le parent ou l'enseignant (en se photographiant).",
			NEWLINE,
			"     • Le <b>mode de lecture du conte</b> avec l'enregistrement\n       en fond sonore, pour pratiquer la compréhension\n       de la lecture dans sa propre langue et dans d'autres\n       langues, ou sans enregistrement, pour pratiquer\n       la lecture à voix haute.",
			NEWLINE,
			"     • <b>Activer l'enregistrement en mode standard o\n       «enregistre ta voix»</b>, est un dispositif avec\n       lequel l'enfant peut remplacer la voix de n'importe\n       quel personnage du conte par la sienne ou celle\n       d'autres personnes.",
			NEWLINE,
			"     • <b>Activer ou désactiver les « défis » et les\n       animations</b>, pour que l'enfant joue et lise en\n       même temps ou pour souligner l'importance de\n       la concentration durant la lecture.",
			NEWLINE,
			"     • <b>Activer ou désactiver</b> la musique en fond sonore\n       pour isoler l'enregistrement du conte et faciliter\n       la compréhension de la lecture.",
			NEWLINE,
			NEWLINE,
			"2. Nos contes sont interactifs, multi-langues et sont destinés à promouvoir l'apprentissage actif de valeurs et le développement de différents types d'intelligence.",
			NEWLINE,
			"     • Chaque page du conte <b>permet une interaction entre\n       l'enfant, le parent ou l'enseignant de plusieurs\n       façons:</b>",
			NEWLINE,
			"          - <b>En lisant l'histoire comme un conte\n            traditionnel</b> où l'enfant peut aller d'un\n            dessin à l'autre grâce aux flèches de\n            transition.",
			NEWLINE,
			"          - <b>En découvrant des animations pleines de\n            vie</b> qui se mettent en action lorsque l'enfant\n            touche certains objets ou personnages. Elles\n            lui permettent d'apprendre tout en s'amusant.",
			NEWLINE,
			"          - <b>En jouant et en apprenant avec nos “défis”</b>\n            qui facilitent le développement de différentes\n            intelligences. Chaque défi est pensé pour\n            développer une ou plusieurs intelligences:\n            verbo-linguistique, logico-mathématiques,\n            intrapersonnelle, etc. Dans chaque page\n            du conte, l'enfant trouve un défi qui s'active\n            en cliquant sur le bouton en haut à droite\n            de l'écran. L'enfant reçoit alors des\n            instructions pour relever le défi. Chaque\n            fois qu'il réussit, l'enfant reçoit un point\n            dans le tableau des défis, en haut à gauche\n            de l'écran. Si l'enfant ne réussit pas,\n            il peut recommencer plusieurs fois jusqu'à\n            l'obtention du point.",
			NEWLINE,
			"          - <b>En trouvant des surprises cachées</b>  dans             chaque page. Chaque page cache une surprise,             dont l’icône est un cadeau, qui invite l'enfant             à explorer tout le dessin jusqu’à la trouver.             Quand l'enfant la trouve, en la touchant             avec son doigt, un point s'ajoute                   automatiquement au tableau des surprises             situé en haut à gauche de l'écran.",
			NEWLINE,
			"          - <b>En choisissant parmi plusieurs fins</b> possibles\n            que l'enfant voit apparaître au moment de\n            la conclusion du conte. De cette façon,\n            l'enfant participe de façon active à l'histoire\n            et le jeu continue sans cesse.",
			NEWLINE,
			"     • De plus, tous <b>les contes recèlent une morale\n       chargée de valeurs</b>. Notre objectif n'est pas\n       seulement le développement intellectuel de l'enfant\n       mais également son développement socio-moral\n       et affectif. Dans nos histoires, nous retrouvons\n       toujours plusieurs valeurs telles que le respect\n       des autres, la joie, le dépassement de soi et\n       la solidarité, des valeurs fondamentales que\n       les enfants intériorisent en lisant nos histoires\n       qui les accompagneront durant leur vie future\n       d'adultes.",
			NEWLINE,
			NEWLINE,
			"3. Nos jeux sont un outil supplémentaire d'apprentissage au travers duquel les enfants apprennent en expérimentant des choses appartenant au monde qui les entourent. Ces jeux amusants ont été créés pour renforcer de façon active la créativité et bien d'autres qualités indispensables au développement.",
			NEWLINE,
			"     • Cette app comprend un jeu gratuit:",
			NEWLINE,
			"          - <b>Learn & Pairs</b>, où les enfants joueront\n            à mémoriser et à relier des personnages\n            et des objets d'une façon intelligente et\n            amusante.",
			NEWLINE,
			"     • Pour accéder au jeu, vous pouvez cliquer sur         Learn & Pairs dans le menu général du conte         ou dans le menu latéral que vous trouverez à         droite sur chaque page du conte.",
			NEWLINE,
			NEWLINE,
			"Chers parents et enseignants, nous espérons de tout cœur que vos enfants sourirons, s'amuseront et apprendront avec nos applications. C'est notre plus grand souhait et notre premier objectif. Et comme nous aussi, nous aimerions continuer à apprendre et à nous améliorer avec vous, nous vous laissons notre contact <b>info@brightandgrow.example</b> pour que vous nous envoyiez les remarques, suggestions ou doutes qui pourraient surgir lors de l'utilisation de nos applications avec vos enfants. ",
			NEWLINE,
			"Cordialement,",
			NEWLINE,
			"L'équipe de Bright and Grow Studios"
		};

		/// <summary>
		/// Spanish interface labels, used at slots 1 and 6. The array carries no keys, only 84
		/// strings in a fixed order, so an entry is found solely by its position: index 0 is the
		/// game title and index 83 the last label. The trailing comment on each line names the key
		/// that position stands for. Inserting or removing one entry shifts every later label by
		/// one in this language only, so all four label arrays must change at the same position
		/// together. The level and score labels end in a colon and space, ready to have a value
		/// appended.
		/// </summary>
		private static readonly string[] LANG_ES =
		{
			"La Vuelta a Casa",                                                                              //GAME_NAME
			"Ajustes",                                                                                       //SETTINGS
			"by Bright & Grow",                                                                              //S_AND_L
			"Continuar",                                                                                     //CONTINUE
			"Para Padres",                                                                                   //FOR_PARENTS
			"JUEGOS",                                                                                        //GAMES
			"Idioma",                                                                                        //LANGUAGE/LANGUAJE
			"Edad",                                                                                          //AGE
			"Seleccionar",                                                                                   //SELECT
			"página",                                                                                        //PAGE
			"Sé el protagonista",                                                                            //BE_STAR
			"Smile",                                                                                         //SMILE
			"&",                                                                                             //AND
			"Read",                                                                                          //READ
			"De 2 a 5 años",                                                                                 //AGE_BABY
			"De 6 a 8 años",                                                                                 //AGE_KIDS
			"Arrange & Smile",                                                                               //MINIFOCAS_TITLE
			"Dress & Learn",                                                                                 //PAREJAS_TITLE
			"Memory & Learn",                                                                                //PAIRS_TITLE
			"Paint & Smile",                                                                                 //COLOR_TITLE
			"Play & Learn",                                                                                  //ANIMALES_TITLE
			"Modo de lectura",                                                                               //READING_MODE
			"Leer y escuchar las locuciones",                                                                //ASSISTED
			"Leer solo",                                                                                     //ALONE
			"Interactividad",                                                                                //INTERACTIVITY
			"Activada",                                                                                      //ON
			"Desactivada",                                                                                   //OFF
			"Escuchar música del cuento",                                                                    //MUSIC
			"¿Estás seguro que quieres eliminar la interactividad?\n (desactivarás retos y animaciones pero podrás \ntodavía leer el cuento).",  //INTERACTIVITY_QUESTION
			"SI",                                                                                            //YES
			"NO",                                                                                            //NO
			"Tipo de letra",                                                                                 //FONT
			"Estándar",                                                                                      //STANDARD
			"Enlazada",                                                                                      //LINKED
			"Nivel: ",                                                                                       //LEVEL
			"Puntuación: ",                                                                                  //POINTS
			"Niveles sin fallos: ",                                                                          //NO_FAIL_LEVELS
			"2 parejas seguidas: ",                                                                          //TWO_IN_A_ROW
			"4 parejas seguidas: ",                                                                          //FOUR_IN_A_ROW
			"TOTAL: ",                                                                                       //TOTAL
			"Información",                                                                                   //INFO
			"Créditos",                                                                                      //CREDITS
			"Instrucciones",                                                                                 //INSTRUCTIONS
			"¿Cómo funcionan las aplicaciones de Bright & Grow? ¿Qué puedes hacer?",                         //INFO_SNL
			"Vídeo explicativo",                                                                             //VIDEO
			"Cómo jugar",                                                                                    //HOW_TO_PLAY
			"Info",                                                                                          //INFORMATION
			"Alex",                                                                                          //BOY_AVATAR
			"Aini",                                                                                          //GIRL_AVATAR
			"Foto",                                                                                          //PHOTO_AVATAR
			"Selecciona tu personaje",                                                                       //YOUR_AVATAR
			"Graba tu voz para personalizar el cuento",                                                      //PERSONAL_AUDIO
			"Personajes",                                                                                    //CHARACTERS
			"Libre",                                                                                         //OTHER
			"Láminas",                                                                                       //PAGES
			"Animales",                                                                                      //ANIMALS
			"Frutas",                                                                                        //FRUITS
			"Instrumentos",                                                                                  //INSTRUMENTS
			"Profesiones",                                                                                   //PROFESIONS
			"Deportes",                                                                                      //SPORTS
			"Banderas",                                                                                      //FLAGS
			"Verduras",                                                                                      //VEGETABLES
			"Personajes\nFantásticos",                                                                       //MAGICAL_PEOPLE
			"Básico",                                                                                        //BASIC
			"Avanzado",                                                                                      //ADVANCED
			"NIVEL DE DIFICULTAD",                                                                           //DIFFICULTY
			"ELIGE UNA CATEGORÍA",                                                                           //CATEGORIES
			"Parejas",                                                                                       //PAIRS
			"Quiz\n(+5 años)",                                                                               //QUIZ
			"ELIGE UN JUEGO",                                                                                //CHOOSE_GAME
			"Escena",                                                                                        //SCENE
			"Diálogo",                                                                                       //DIALOG
			"Grabar",                                                                                        //RECORD
			"Grabando",                                                                                      //RECORDING
			"Escuchar",                                                                                      //LISTENER
			"Parar",                                                                                         //STOP
			"Guardar",                                                                                       //SAVE
			"Borrar",                                                                                        //DELETE
			"Audio original",                                                                                //ORIGINAL_AUDIO
			"Audio personalizado",                                                                           //CUSTOM_AUDIO
			"Elige una pista",                                                                               //TRACK_SELECTION
			"Pista",                                                                                         //TRACK
			"Escena",                                                                                        //SCENE_TUT
			"¡NOVEDADES!"                                                                                    //WHATS_NEW
		};

		/// <summary>
		/// Interface labels for slot 10, the only slot where LANGUAGES holds an array that no other
		/// slot or table uses. The other three content tables put the Spanish arrays at slot 10,
		/// and the share table puts the Spanish group there. So when slot 10 is read, the short
		/// labels come from this array while the instructions, credits, parents' letter and share
		/// texts are Spanish. Its 84 entries follow the same key order as the other label arrays,
		/// as the quoted key names in its trailing comments show.
		/// </summary>
		private static readonly string[] LANG_CA =
		{
			"La Volta a Casa",                                                                                     //"GAME_NAME"
			"Configuració",                                                                                        //"SETTINGS"
			"per Bright & Grow",                                                                                   //"S_AND_L"
			"Continuar",                                                                                           //"CONTINUE"
			"Per a pares",                                                                                         //"FOR_PARENTS"
			"JOCS",                                                                                                //"GAMES"
			"Llengua",                                                                                             //"LANGUAGE/LANGUAJE"
			"Edat",                                                                                                //"AGE"
			"Seleccionar",                                                                                         //"SELECT"
			"pàgina",                                                                                              //"PAGE"
			"Sigues el protagonista",                                                                              //"BE_STAR"
			"Smile",                                                                                               //"SMILE"
			"&",                                                                                                   //"AND"
			"Read",                                                                                                //"READ"
			"De 2 a 5 anys",                                                                                       //"AGE_BABY"
			"De 6 a 8 anys",                                                                                       //"AGE_KIDS"
			"Arrange & Smile",                                                                                     //"MINIFOCAS_TITLE"
			"Dress & Learn",                                                                                       //"PAREJAS_TITLE"
			"Memory & Learn",                                                                                      //"PAIRS_TITLE"
			"Paint & Smile",                                                                                       //"COLOR_TITLE"
			"Play & Learn",                                                                                        //"ANIMALES_TITLE"
			"Mode de lectura",                                                                                     //"READING_MODE"
			"Llegir i escoltar les locucions",                                                                     //"ASSISTED"
			"Llegir jo solament",                                                                                  //"ALONE"
			"Interactivitat",                                                                                      //"INTERACTIVITY"
			"Activada",                                                                                            //"ON"
			"Desactivada",                                                                                         //"OFF"
			"Escoltar música del conte",                                                                           //"MUSIC"
			"Estàs segur que vols eliminar la interactivitat?\n (desactivaràs reptes i animacions però podràs \nencara llegir el conte).).",  //"INTERACTIVITY_QUESTION"
			"SÍ",                                                                                                  //"YES"
			"NO",                                                                                                  //"NO"
			"Tipo de letra",                                                                                       //"FONT"
			"Estándar",                                                                                            //"STANDARD"
			"Enlazada",                                                                                            //"LINKED"
			"Nívell: ",                                                                                            //"LEVEL"
			"Puntuació: ",                                                                                         //"POINTS"
			"Nívell sense fallades: ",                                                                             //"NO_FAIL_LEVELS"
			"2 parelles seguides: ",                                                                               //"TWO_IN_A_ROW"
			"4 parelles seguides: ",                                                                               //"FOUR_IN_A_ROW"
			"TOTAL: ",                                                                                             //"TOTAL"
			"Información",                                                                                         //"INFO"
			"Créditos",                                                                                            //"CREDITS"
			"Instruccions",                                                                                        //"INSTRUCTIONS"
			"Com funcionen les aplicacions de Bright & Grow? Què pots fer?",                                       //"INFO_SNL"
			"Vídeo explicatiu",                                                                                    //"VIDEO"
			"Com jugar",                                                                                           //"HOW_TO_PLAY"
			"Info",                                                                                                //"INFORMATION"
			"Alex",                                                                                                //"BOY_AVATAR"
			"Aini",                                                                                                //"GIRL_AVATAR"
			"Foto",                                                                                                //"PHOTO_AVATAR"
			"Selecciona el teu personatge",                                                                        //"YOUR_AVATAR"
			"Grava la teva veu per personalitzar el conte",                                                        //"PERSONAL_AUDIO"
			"Personatges",                                                                                         //"CHARACTERS"
			"Lliure",                                                                                              //"OTHER"
			"Làminas",                                                                                             //"PAGES"
			"Animaux",                                                                                             //"ANIMALS"
			"Fruits",                                                                                              //"FRUITS"
			"Instruments",                                                                                         //"INSTRUMENTS"
			"Professions",                                                                                         //"PROFESIONS"
			"Sports",                                                                                              //"SPORTS"
			"Drapeaux",                                                                                            //"FLAGS"
			"Légumes",                                                                                             //"VEGETABLES"
			"Personnages\nFantastiques",                                                                           //"MAGICAL_PEOPLE"
			"Bàsic",                                                                                               //"BASIC"
			"Avançat",                                                                                             //"ADVANCED"
			"NIVELLS DÉ DIFICULTAT",                                                                               //"DIFFICULTY"
			"SELECCIONA UNA CATÉGORIE",                                                                            //"CATEGORIES"
			"Parelles",                                                                                            //"PAIRS"
			"Quiz\n(+5 anys)",                                                                                     //"QUIZ"
			"SELECCIONA UN JOC",                                                                                   //"CHOOSE_GAME"
			"Escena",                                                                                              //"SCENE"
			"Diàleg",                                                                                              //"DIALOG"
			"Gravar",                                                                                              //"RECORD"
			"Gravant",                                                                                             //"RECORDING"
			"Escoltar",                                                                                            //"LISTENER"
			"Pausar",                                                                                              //"STOP"
			"Guardar",                                                                                             //"SAVE"
			"Esborrar",                                                                                            //"DELETE"
			"Àudio original",                                                                                      //"ORIGINAL_AUDIO"
			"Àudio personalitzat",                                                                                 //"CUSTOM_AUDIO"
			"Tria un diàleg",                                                                                      //"TRACK_SELECTION"
			"Diàleg",                                                                                              //"TRACK"
			"Escena",                                                                                              //"SCENE_TUT"
			"NOVETATS!"                                                                                            //"WHATS_NEW"
        };

        /// <summary>
        /// English interface labels for slot 0, again 84 entries in the shared key order. The key
        /// names mark positions, not meanings. The entry at the LISTENER position reads "Play", and
        /// the STANDARD and LINKED positions name print and cursive lettering. Entries with an
        /// embedded \n, such as the interactivity question at index 28 and the quiz label at index
        /// 68, break onto several lines wherever they are shown whole. A renderer cannot rely on
        /// each label being a single line.
        /// </summary>
        private static readonly string[] LANG_EN =
		{
			"The Return Home",                                                                                //GAME_NAME
			"Settings",                                                                                       //SETTINGS
			"by Bright & Grow",                                                                               //S_AND_L
			"Continue",                                                                                       //CONTINUE
			"For Parents",                                                                                    //FOR_PARENTS
			"GAMES",                                                                                          //GAMES
			"Language",                                                                                       //LANGUAGE/LANGUAGE
			"Age",                                                                                            //AGE
			"Select",                                                                                         //SELECT
			"page",                                                                                           //PAGE
			"Be the star",                                                                                    //BE_STAR
			"Smile",                                                                                          //SMILE
			"&",                                                                                              //AND
			"Read",                                                                                           //READ
			"Age 2 to 5",                                                                                     //AGE_BABY
			"Age 6 to 8",                                                                                     //AGE_KIDS
			"Arrange & Smile",                                                                                //MINIFOCAS_TITLE
			"Dress & Learn",                                                                                  //PAREJAS_TITLE
			"Memory & Learn",                                                                                 //PAIRS_TITLE
			"Paint & Smile",                                                                                  //COLOR_TITLE
			"Play & Learn",                                                                                   //ANIMALES_TITLE
			"Reading mode",                                                                                   //READING_MODE
			"Read it for me with reading",                                                                    //ASSISTED
			"Read it on my own",                                                                              //ALONE
			"Interaction",                                                                                    //INTERACTIVITY
			"On",                                                                                             //ON
			"Off",                                                                                            //OFF
			"Listen to music of the story",                                                                   //MUSIC
			"Are you sure you want to disable the interactivity? \n(will disable animations and challenges but you\n will still be able to read the story).",   //INTERACTIVITY_QUESTION
			"YES",                                                                                            //YES
			"NO",                                                                                             //NO
			"Letter type",                                                                                    //FONT
			"Printing",                                                                                       //STANDARD
			"Cursive",                                                                                        //LINKED
			"Level: ",                                                                                        //LEVEL
			"Score: ",                                                                                        //POINTS
			"Levels with no mistakes: ",                                                                      //NO_FAIL_LEVELS
			"2 matches in a row: ",                                                                           //TWO_IN_A_ROW
			"4 matches in a row: ",                                                                           //FOUR_IN_A_ROW
			"TOTAL: ",                                                                                        //TOTAL
			"Information",                                                                                    //INFO
			"Credits",                                                                                        //CREDITS
			"Instructions",                                                                                   //INSTRUCTIONS
			"How do the Bright & Grow apps work? What can you do with them?",                                 //INFO_SNL
			"Watch video",                                                                                    //VIDEO
			"How to play",                                                                                    //HOW_TO_PLAY
			"Information",                                                                                    //INFORMATION
			"Alex",                                                                                           //BOY_AVATAR
			"Aini",                                                                                           //GIRL_AVATAR
			"Photo",                                                                                          //PHOTO_AVATAR
			"Set your avatar",                                                                                //YOUR_AVATAR
			"Your personal voice recording of the story",                                                     //PERSONAL_AUDIO
			"Characters",                                                                                     //CHARACTERS
			"Empty",                                                                                          //OTHER
			"Sheets",                                                                                         //PAGES
			"Animals",                                                                                        //ANIMALS
			"Fruits",                                                                                         //FRUITS
			"Instruments",                                                                                    //INSTRUMENTS
			"Professions",                                                                                    //PROFESIONS
			"Sports",                                                                                         //SPORTS
			"Flags",                                                                                          //FLAGS
			"Vegetables",                                                                                     //VEGETABLES
			"Magical\nPeople",                                                                                //MAGICAL_PEOPLE
			"Basic",                                                                                          //BASIC
			"Advanced",                                                                                       //ADVANCED
			"DIFFICULTY LEVEL",                                                                               //DIFFICULTY
			"CHOOSE A CATEGORY",                                                                              //CATEGORIES
			"Pairs",                                                                                          //PAIRS
			"Quiz\n(age +5)",                                                                                 //QUIZ
			"CHOOSE A GAME",                                                                                  //CHOOSE_GAME
			"Scene",                                                                                          //SCENE
			"Dialog",                                                                                         //DIALOG
			"Record",                                                                                         //RECORD
			"Recording",                                                                                      //RECORDING
			"Play",                                                                                           //LISTENER
			"Stop",                                                                                           //STOP
			"Save",                                                                                           //SAVE
			"Delete",                                                                                         //DELETE
			"Original audio",                                                                                 //ORIGINAL_AUDIO
			"Custom audio",                                                                                   //CUSTOM_AUDIO
			"Track Selection",                                                                                //TRACK_SELECTION
			"Track",                                                                                          //TRACK
			"Scene",                                                                                          //SCENE_TUT
			"NEWS!"                                                                                           //WHATS_NEW
        };

		/// <summary>
		/// French interface labels for slot 5, 84 entries in the shared key order. Several entries
		/// stay in English, such as the mini-game titles at indices 16 to 20, which read the same
		/// in every label array. Because lookups are positional, any single entry can be changed
		/// here without touching the other languages. For example, replacing index 73 alters only
		/// the French label at the RECORDING position.
		/// </summary>
		private static readonly string[] LANG_FR =
		{
			"En rentrant de l'école",                                                                             //"GAME_NAME"
			"Paramètres",                                                                                         //"SETTINGS"
			"by Bright & Grow",                                                                                   //"S_AND_L"
			"Continuer",                                                                                          //"CONTINUE"
			"Pour les parents",                                                                                   //"FOR_PARENTS"
			"JEUX",                                                                                               //"GAMES"
			"Langue",                                                                                             //"LANGUAGE/LANGUAJE"
			"Âge",                                                                                                //"AGE"
			"Sélectionnez",                                                                                       //"SELECT"
			"la page",                                                                                            //"PAGE"
			"Soyez la star",                                                                                      //"BE_STAR"
			"Smile",                                                                                              //"SMILE"
			"&",                                                                                                  //"AND"
			"Read",                                                                                               //"READ"
			"2 et 5 ans",                                                                                         //"AGE_BABY"
			"6 et 8 ans",                                                                                         //"AGE_KIDS"
			"Arrange & Smile",                                                                                    //"MINIFOCAS_TITLE"
			"Dress & Learn",                                                                                      //"PAREJAS_TITLE"
			"Memory & Learn",                                                                                     //"PAIRS_TITLE"
			"Paint & Smile",                                                                                      //"COLOR_TITLE"
			"Play & Learn",                                                                                       //"ANIMALES_TITLE"
			"Mode de lecture",                                                                                    //"READING_MODE"
			"Lire et écouter l'enregistrement du conte",                                                          //"ASSISTED"
			"Lire tout seul",                                                                                     //"ALONE"
			"Interaction",                                                                                        //"INTERACTIVITY"
			"Activé",                                                                                             //"ON"
			"Desactivé",                                                                                          //"OFF"
			"Écouter la musique de l'histoire",                                                                   //"MUSIC"
			"Êtes-vous sûr de vouloir effacer l'interactivité?\n(désactiveras les défis et les animations\n mais vous pouvez encore lire l'histoire)",  //"INTERACTIVITY_QUESTION"
			"OUI",                                                                                                //"YES"
			"NO",                                                                                                 //"NO"
			"Style d'écriture",                                                                                   //"FONT"
			"Standard",                                                                                           //"STANDARD"
			"Ecriture anglaise",                                                                                  //"LINKED"
			"Niveau: ",                                                                                           //"LEVEL"
			"Score: ",                                                                                            //"POINTS"
			"Niveaux sans faute: ",                                                                               //"NO_FAIL_LEVELS"
			"2 paires à la suite: ",                                                                              //"TWO_IN_A_ROW"
			"4 paires à la suite: ",                                                                              //"FOUR_IN_A_ROW"
			"TOTAL: ",                                                                                            //"TOTAL"
			"Information",                                                                                        //"INFO"
			"Crédits",                                                                                            //"CREDITS"
			"Instructions",                                                                                       //"INSTRUCTIONS"
			"Comment fonctionnent les applications de Bright and Grow? Qu´est ce que  tu peux faire?",            //"INFO_SNL"
			"Vidéo explicative",                                                                                  //"VIDEO"
			"Comment jouer",                                                                                      //"HOW_TO_PLAY"
			"Information",                                                                                        //"INFORMATION"
			"Oscuro",                                                                                             //"BOY_AVATAR"
			"Naranja",                                                                                            //"GIRL_AVATAR"
			"Photo",                                                                                              //"PHOTO_AVATAR"
			"Sélectionnez votre personnage",                                                                      //"YOUR_AVATAR"
			"Votre vice-enregistrement personnel de l'histoire",                                                  //"PERSONAL_AUDIO"
			"Caractères",                                                                                         //"CHARACTERS"
			"Vide",                                                                                               //"OTHER"
			"Pages",                                                                                              //"PAGES"
			"Animaux",                                                                                            //"ANIMALS"
			"Fruits",                                                                                             //"FRUITS"
			"Instruments",                                                                                        //"INSTRUMENTS"
			"Professions",                                                                                        //"PROFESIONS"
			"Sports",                                                                                             //"SPORTS"
			"Drapeaux",                                                                                           //"FLAGS"
			"Légumes",                                                                                            //"VEGETABLES"
			"Personnages\nFantastiques",                                                                          //"MAGICAL_PEOPLE"
			"Basique",                                                                                            //"BASIC"
			"Avancé",                                                                                             //"ADVANCED"
			"NIDEAU DE DIFFICULTÉ",                                                                               //"DIFFICULTY"
			"SÉLECTIONNEZ UNA CATÉGORIE",                                                                         //"CATEGORIES"
			"Pairs",                                                                                              //"PAIRS"
			"Quiz\n(+5 ans)",                                                                                     //"QUIZ"
			"SÉLECTIONNEZ UN JEU",                                                                                //"CHOOSE_GAME"
			"Scène",                                                                                              //"SCENE"
			"Dialogue",                                                                                           //"DIALOG"
			"Record",                                                                                             //"RECORD"
			"Record en cours",                                                                                    //"RECORDING"
			"Play",                                                                                               //"LISTENER"
			"Stop",                                                                                               //"STOP"
			"Sauver",                                                                                             //"SAVE"
			"Effacer",                                                                                            //"DELETE"
			"Audio original",                                                                                     //"ORIGINAL_AUDIO"
			"Audio personnalisé",                                                                                 //"CUSTOM_AUDIO"
			"Sélection de la piste",                                                                              //"TRACK_SELECTION"
			"Piste",                                                                                              //"TRACK"
			"Scène",                                                                                              //"SCENE_TUT"
			"NOUVEAU!"                                                                                            //"WHATS_NEW"
		};

		/// <summary>
		/// Credits table with eleven slots: English at 0, Spanish at 1, 6 and 10, French at 5, and
		/// null at 2, 3, 4, 7, 8 and 9. The four content tables share this null pattern, so a slot
		/// with text in one has text in all four. Reading CREDITS[3] gives null, and CREDITS[3][0]
		/// would throw a NullReferenceException. Any index of 11 or more throws an
		/// IndexOutOfRangeException. This initializer must stay below the arrays it lists, because
		/// static initializers run top to bottom and an earlier position would capture null.
		/// </summary>
		public static readonly string[][] CREDITS = {CREDITS_EN, CREDITS_ES, null, null, null, CREDITS_FR, CREDITS_ES, null,
			null, null, CREDITS_ES };

		/// <summary>
		/// Instructions table. Slots 1, 6 and 10 hold the same HOW_IT_WORKS_ES instance, not three
		/// copies. A change made through one slot's inner array, for example HOW_IT_WORKS[6][0] =
		/// text, therefore also shows at slots 1 and 10. The slot pattern matches CREDITS exactly,
		/// and every filled slot holds a 21-element array. Any element index from 0 to 20 is valid
		/// for each of the three filled languages.
		/// </summary>
		public static readonly string[][] HOW_IT_WORKS = {HOW_IT_WORKS_EN, HOW_IT_WORKS_ES, null, null, null, HOW_IT_WORKS_FR,
			HOW_IT_WORKS_ES, null, null, null, HOW_IT_WORKS_ES};

		/// <summary>
		/// Label table: English at 0, Spanish at 1 and 6, French at 5 and LANG_CA at 10, with the
		/// same null slots as the other content tables. It is the only table whose slot 10 differs
		/// from slot 1. Every non-null inner array holds 84 entries in the shared key order, so for
		/// any filled slot s and key position k from 0 to 83, LANGUAGES[s][k] is defined. For
		/// example, LANGUAGES[5][1] gives the French settings label and LANGUAGES[10][1] the one
		/// from LANG_CA.
		/// </summary>
		public static readonly string[][] LANGUAGES = {LANG_EN, LANG_ES, null, null, null, LANG_FR, LANG_ES, null, null, null, LANG_CA };

		/// <summary>
		/// Parents' letter table, with the same slot pattern as CREDITS and HOW_IT_WORKS and the
		/// Spanish instance shared by slots 1, 6 and 10. The inner arrays differ in length: the
		/// English letter has an extra bullet and different NEWLINE spacing. Code that walks one
		/// slot must therefore use that array's own Length, not a count taken from another
		/// language. Without this, walking the longer English array with the Spanish length would
		/// stop short, and the reverse would run past the end.
		/// </summary>
		public static readonly string[][] FOR_PARENTS = {FOR_PARENTS_EN, FOR_PARENTS_ES, null, null, null, FOR_PARENTS_FR, FOR_PARENTS_ES, null,
			null, null, FOR_PARENTS_ES};

		#region Social Network
		/// <summary>
		/// First of the Spanish share texts. Each group below holds an FB_, a TW_ and an EMAIL_
		/// string for one language. They are single static readonly strings, not entries in a
		/// positional array, and reach callers only through SOCIAL_NETWORKS. There, each group is
		/// packed in the order FB, TW, EMAIL regardless of the order in which its fields are
		/// declared.
		/// </summary>
		private static readonly string FB_ES = "Con las apps de Bright & Grow no solo disfrutan mis hijos";
		/// <summary>
		/// The TW_ strings are written entirely in capitals, so the casing a reader sees comes from
		/// the text itself, not from any formatting step in this class.
		/// </summary>
		private static readonly string TW_ES = "LAS APPS DE BRIGHT&GROW SON PERFECTAS PARA PASAR UN RATO DIVERTIDO EN FAMILIA";
		/// <summary>
		/// Declared, like every share string, above SOCIAL_NETWORKS. These are static readonly
		/// fields, not constants, so a table initializer placed before them would read null in
		/// their place.
		/// </summary>
		private static readonly string EMAIL_ES = "Me he acordado de ti y he pensado que las apps de Bright&Grow te podrían interesar, échale un ojo: http://www.brightandgrow.example";

		/// <summary>
		/// English share texts, used at slots 0 and 8 of SOCIAL_NETWORKS. Each of those slots gets
		/// its own new three-element array, so the two slots hold equal strings in two different
		/// array instances. Writing into one slot's array therefore does not change the other.
		/// </summary>
		private static readonly string FB_EN = "Not only my kids enjoy the apps from Bright & Grow!";
		private static readonly string TW_EN = "BRIGHT&GROW APPS ARE PERFECT TO HAVE A GOOD TIME WITH THE FAMILY";
		private static readonly string EMAIL_EN = "I was thinking about you and realized that maybe you'd be interested in the apps by Bright&Grow, take a look: http://www.brightandgrow.example";

		/// <summary>
		/// The French group declares TW_FR before FB_FR. That order does not matter because the
		/// table names the fields explicitly and puts FB_FR first at slot 5.
		/// </summary>
		private static readonly string TW_FR = "LES APPS DE BRIGHT&GROW SONT PARFAITES POUR AVOIR DES MOMENTS AMUSANTS EN FAMILLE.";
		private static readonly string FB_FR = "Avec les apps de Bright & Grow non seulement mes enfants s'amusent";
		private static readonly string EMAIL_FR = "J'ai pensé à toi et je trouve que les apps de Bright&Grow pourraient t'intéresser. Jette un coup d'oeil!: http://www.brightandgrow.example";

		/// <summary>
		/// The LT group repeats the three Spanish share strings word for word and fills slot 1 of
		/// SOCIAL_NETWORKS, while the ES group fills slots 6 and 10. A wording change made only in
		/// the ES group would leave slot 1 as it was.
		/// </summary>
		private static readonly string FB_LT = "Con las apps de Bright & Grow no solo disfrutan mis hijos";
		private static readonly string TW_LT = "LAS APPS DE BRIGHT&GROW SON PERFECTAS PARA PASAR UN RATO DIVERTIDO EN FAMILIA";
		private static readonly string EMAIL_LT = "Me he acordado de ti y he pensado que las apps de Bright&Grow te podrían interesar, échale un ojo: http://www.brightandgrow.example";

		/// <summary>
		/// Share table with eleven slots. Each non-null slot is a new three-element array ordered
		/// FB, TW, EMAIL, so inner index 0 is the FB_ text, 1 the TW_ text and 2 the EMAIL_ text.
		/// Its null pattern differs from the content tables: slot 8 holds the English group here
		/// while the other four tables are null there, so a check on one table's slot does not
		/// prove another's. For example, SOCIAL_NETWORKS[5][1] is TW_FR and SOCIAL_NETWORKS[7] is
		/// null. The trailing comma after the last slot is legal C# and adds no element.
		/// </summary>
		public static readonly string[][] SOCIAL_NETWORKS = {
			new[] { FB_EN, TW_EN, EMAIL_EN },
			new[] { FB_LT, TW_LT, EMAIL_LT },
			null,
			null,
			null,
			new[] { FB_FR, TW_FR, EMAIL_FR },
			new[] { FB_ES, TW_ES, EMAIL_ES },
			null,
			new[] { FB_EN, TW_EN, EMAIL_EN },
			null,
			new[] { FB_ES, TW_ES, EMAIL_ES },
		};
		#endregion

		/// <summary>
		/// Supplies the instructions table to the base class through the Strings member it
		/// overrides. Being protected, this route is open only to Strings and types derived from
		/// it, although the field is also public and reachable directly.
		/// </summary>
		protected override string[][] GetArrayHowItWorks()
		{
			// Returns the static table itself, not a copy. The readonly modifier only stops the
			// field from being reassigned; the outer and inner arrays stay writable. A caller that
			// stores into the result changes the text that every later call, and every other
			// reader of the field, will see.
			return  HOW_IT_WORKS;
		}

		/// <summary>
		/// Credits override. Every filled inner array in the returned table holds 75 elements with
		/// the NEWLINE runs that space the rows, and slots 2, 3, 4, 7, 8 and 9 are null.
		/// </summary>
		protected override string[][] GetArrayCredits()
		{
			// Each call yields the same array instance, so comparing two results by reference
			// gives true and no array is built per call.
			return  CREDITS;
		}

		/// <summary>
		/// Labels override. A label is found in the returned table by language slot first and key
		/// position second, for example [0][83] for the last English label.
		/// </summary>
		protected override string[][] GetArrayLanguages()
		{
			// Slot 10 of this result is LANG_CA, while the other content overrides give Spanish
			// arrays for that slot, so one screen can show labels and body text in two different
			// languages.
			return LANGUAGES;
		}

		/// <summary>
		/// Parents' letter override. Its filled inner arrays differ in length per language, so
		/// their element positions do not correspond across slots.
		/// </summary>
		protected override string[][] GetArrayForParents()
		{
			// Returns the shared static table. Like the other overrides, it is a single instance
			// whose contents any caller can overwrite for all later readers.
			return FOR_PARENTS;
		}

		/// <summary>
		/// Share-text override. Unlike the other four, its result has a non-null slot 8, and every
		/// non-null inner array has exactly three elements.
		/// </summary>
		protected override string[][] GetSocialNetworksShare()
		{
			// Slot 1 of the returned table is the LT group, whose strings equal the ES group at
			// slots 6 and 10, while slots 0 and 8 hold equal English strings in separate arrays.
			return SOCIAL_NETWORKS;
		}

	}
}
